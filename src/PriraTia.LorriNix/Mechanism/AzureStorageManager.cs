/*
 * Wraps Azure Blob storage calls in static helpers plus one instance listing method. Every
 * operation starts from Authenticate, which builds a storage account from a fixed name and key.
 * From that account it derives a blob client and a container reference for the caller's container
 * name. StoreStream uploads a stream, creating the container if needed, and returns
 * "container/file". DownloadStorageItem reads a blob back as UTF-8 text, and DeleteItem and
 * DeleteFolder remove one blob or everything under a folder prefix. Before uploading, StoreStream
 * reads the account's service properties, logs them through CurrentProperties and writes them
 * back.
 */
using System;
using System.IO;
using System.Text;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Shared.Protocol;

namespace PriraTia.LorriNix.Mechanism
{
	public class AzureStorageManager
	{
		public string AccountName
		{
			get
			{
				return "YOUR_ACCOUNT_NAME";
			}
		}

		public string AccountKey
		{
			get
			{
				return "YOUR_ACCOUNT_KEY";
			}
		}
		
		/// <summary>
		/// Order matters here: the service properties are written back first, then the container is
		/// created if absent, and only then is the blob reference taken and filled. The returned
		/// path joins the container and file name with a slash, so "images" and "a.png" give
		/// "images/a.png". It is returned only when no StorageException was thrown.
		/// </summary>
		public static string StoreStream(Stream imageStream, string containerName, string fileName)
		{
			try
			{
				// Authenticate to Azure Storage Account
				CloudBlobClient blobClient = Authenticate().CreateCloudBlobClient();

				// Set Cross Domain
				ServiceProperties serviceProperties = CurrentProperties(blobClient);
				// CurrentProperties returns the same object it read, so this writes back the
				// properties the account already has, after they have been logged to the console.
				blobClient.SetServiceProperties(serviceProperties);

				//Create container if it doesn't exist
				CloudBlobContainer cloudBlobContainer = blobClient.GetContainerReference(containerName);
				// CreateIfNotExists lets the first upload into a new container succeed, since
				// uploading a blob into a missing container fails.
				cloudBlobContainer.CreateIfNotExists();

				//Get or create the blob
				CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(fileName);

				//Upload stream
				blockBlob.UploadFromStream(imageStream);
			}
			catch (StorageException ex)
			{
				RequestResult result = ex.RequestInformation;
				string code = result.ExtendedErrorInformation.ErrorCode;
				System.Net.HttpStatusCode code2 = (System.Net.HttpStatusCode)result.HttpStatusCode;
				// The bare throw rethrows the StorageException with its original stack trace, so
				// callers see the storage error itself.
				throw;
			}
			return containerName + "/" + fileName;
		}

		/// <summary>
		/// Prints each top-level item of the container to the console and returns nothing.
		/// </summary>
		public void ListBlobsIntoContainer(string containerName)
		{
			// Authenticate to Azure Storage Account
			CloudBlobClient blobClient = Authenticate().CreateCloudBlobClient();

			//Get container reference
			CloudBlobContainer container = blobClient.GetContainerReference(containerName);
			// A null prefix with flat listing set to false gives a hierarchical listing of the
			// container root. Nested blobs therefore appear only as CloudBlobDirectory entries,
			// not one by one.
			foreach (IListBlobItem item in container.ListBlobs(null, false))
			{
				// Matching uses the exact runtime type, so an item of any other type is skipped
				// without output.
				if (item.GetType() == typeof(CloudBlockBlob))
				{
					CloudBlockBlob blob = (CloudBlockBlob)item;

					Console.WriteLine("Block blob of length {0}: {1}", blob.Properties.Length, blob.Uri);
				}
				else if (item.GetType() == typeof(CloudPageBlob))
				{
					CloudPageBlob pageBlob = (CloudPageBlob)item;

					Console.WriteLine("Page blob of length {0}: {1}", pageBlob.Properties.Length, pageBlob.Uri);

				}
				else if (item.GetType() == typeof(CloudBlobDirectory))
				{
					CloudBlobDirectory directory = (CloudBlobDirectory)item;

					Console.WriteLine("Directory: {0}", directory.Uri);
				}
			}
		}

		/// <summary>
		/// Downloads the whole blob into memory and decodes it as UTF-8, so it suits text blobs.
		/// Bytes that are not valid UTF-8 come back as replacement characters in the returned
		/// string.
		/// </summary>
		static public string DownloadStorageItem(string containerName, string fileName)
		{
			//Authenticate
			CloudBlobClient blobClient = Authenticate().CreateCloudBlobClient();
			CloudBlobContainer cloudBlobContainer = blobClient.GetContainerReference(containerName);
			CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(fileName);


			string textGot;
			using (MemoryStream objMemoryStream = new MemoryStream())
			{
				blockBlob.DownloadToStream(objMemoryStream);
				textGot = Encoding.UTF8.GetString(objMemoryStream.ToArray());
			}

			return textGot;

		}

		/// <summary>
		/// Deletes a single block blob. DeleteIfExists means a missing blob is not treated as an
		/// error, and DeleteSnapshotsOption.None does not ask for the blob's snapshots to be
		/// removed with it.
		/// </summary>
		public static void DeleteItem(string containerName, string fileName)
		{
			CloudStorageAccount account = Authenticate();

			CloudBlobClient blobClient = account.CreateCloudBlobClient();
			CloudBlobContainer container = blobClient.GetContainerReference(containerName);

			CloudBlockBlob deleteBlob = container.GetBlockBlobReference(fileName);
			deleteBlob.DeleteIfExists(DeleteSnapshotsOption.None, 
				accessCondition: null, 
				options: null, 
				operationContext: null);
			
		}

		/// <summary>
		/// Removes everything under the virtual folder directoryName. With "img" the listing prefix
		/// is "img/": a blob "img/a.png" is deleted directly. A subfolder "img/thumbs/" is listed
		/// flat, so "img/thumbs/x.png" and any deeper blobs are deleted too.
		/// </summary>
		static public void DeleteFolder(string containerName, string directoryName)
		{
			CloudStorageAccount account = Authenticate();

			CloudBlobClient blobClient = account.CreateCloudBlobClient();
			CloudBlobContainer container = blobClient.GetContainerReference(containerName);

			// The listing is hierarchical, so it yields the blobs directly under the prefix plus
			// one CloudBlobDirectory per subfolder.
			foreach (IListBlobItem item in container.ListBlobs(directoryName + "/", false))
			{
				if (item.GetType() == typeof(CloudBlobDirectory))
				{
					//We will list content of where we are in the loop and delete everything to be safe

					if (item.Uri.AbsoluteUri.Contains(directoryName))
					{
						// ListBlobs(true) is a flat listing, which yields only blobs, so the
						// CloudBlob cast holds for each entry at any depth.
						foreach (IListBlobItem iItem in ((CloudBlobDirectory)item).ListBlobs(true))
						{
							((CloudBlob)iItem).DeleteIfExists();
						}
					}
				}
				else
				{
					((CloudBlob)item).DeleteIfExists();
				}
			}

		}

		/// <summary>
		/// Builds a new account object on each call, and the true argument makes it use HTTPS
		/// endpoints. The credentials are literals here, not read from the AccountName and
		/// AccountKey properties.
		/// </summary>
		static private CloudStorageAccount Authenticate()
		{
			var storageCredentials = new StorageCredentials("YOUR_ACCOUNT_NAME", "YOUR_ACCOUNT_KEY");
			var storageAccount = new CloudStorageAccount(storageCredentials, true);

			return storageAccount;
		}

		/// <summary>
		/// Reads the blob service properties and prints them to the console, then returns the same
		/// object unchanged. The output covers CORS rules, the default service version, hour and
		/// minute metrics, and logging settings. If the read yields null, nothing is printed and
		/// null is returned.
		/// </summary>
		static private ServiceProperties CurrentProperties(CloudBlobClient blobClient)
		{
			ServiceProperties originalProperties = blobClient.GetServiceProperties();

			if (originalProperties != null)
			{
				if (originalProperties.Cors != null)
				{
					Console.WriteLine("Cors.CorsRules.Count          : " + originalProperties.Cors.CorsRules.Count);
					// For each CORS rule it prints the rule's index, then its allowed headers,
					// allowed methods, allowed origins, exposed headers and max age.
					for (int index = 0; index < originalProperties.Cors.CorsRules.Count; index++)
					{
						CorsRule rule = originalProperties.Cors.CorsRules[index];
						Console.WriteLine("corsRule[index]              : " + index);
						foreach (string item in rule.AllowedHeaders)
						{
							Console.WriteLine("corsRule.AllowedHeaders      : " + item);
						}
						Console.WriteLine("corsRule.AllowedMethods      : " + rule.AllowedMethods);
						foreach (string item in rule.AllowedOrigins)
						{
							Console.WriteLine("corsRule.AllowedOrigins      : " + item);
						}
						foreach (string item in rule.ExposedHeaders)
						{
							Console.WriteLine("corsRule.ExposedHeaders      : " + item);
						}
						Console.WriteLine("corsRule.MaxAgeInSeconds     : " + rule.MaxAgeInSeconds);
					}
				}
				Console.WriteLine("DefaultServiceVersion         : " + originalProperties.DefaultServiceVersion);
				Console.WriteLine("HourMetrics.MetricsLevel      : " + originalProperties.HourMetrics.MetricsLevel);
				Console.WriteLine("HourMetrics.RetentionDays     : " + originalProperties.HourMetrics.RetentionDays);
				Console.WriteLine("HourMetrics.Version           : " + originalProperties.HourMetrics.Version);
				Console.WriteLine("Logging.LoggingOperations     : " + originalProperties.Logging.LoggingOperations);
				Console.WriteLine("Logging.RetentionDays         : " + originalProperties.Logging.RetentionDays);
				Console.WriteLine("Logging.Version               : " + originalProperties.Logging.Version);
				Console.WriteLine("MinuteMetrics.MetricsLevel    : " + originalProperties.MinuteMetrics.MetricsLevel);
				Console.WriteLine("MinuteMetrics.RetentionDays   : " + originalProperties.MinuteMetrics.RetentionDays);
				Console.WriteLine("MinuteMetrics.Version         : " + originalProperties.MinuteMetrics.Version);
			}
			return originalProperties;
		}
	}
}
