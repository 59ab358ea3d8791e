/*
 * Uploads streams to Amazon S3 in the US West 2 region as publicly readable objects under a
 * timestamped key, returns a path-style URL, and deletes objects by key. Both methods build a new
 * client from the region alone. Credentials therefore come from the SDK's default lookup, not from
 * the AccessKey and SecretKey properties.
 */
using System;
using System.IO;

using Amazon;
using Amazon.S3;
using Amazon.S3.Model;

using PriraTia.LorriNix.Transfer;


namespace PriraTia.LorriNix.Mechanism
{
    public class S3StorageManager
    {
		/// <summary>
		/// Host for the US West 2 region, matching the client region. StoreStream prefixes it to
		/// the bucket and key to form the returned URL.
		/// </summary>
		public const string s3UrlBase = "https://s3-us-west-2.amazonaws.com";

        public string AccessKey
        {
            get
            {
                return "YOUR_ACCESS_KEY";
            }
        }

        public string SecretKey
        {
            get
            {
                return "YOUR_SECRET_KEY";
            }
        }

        public string BucketName
        {
            get
            {
                return "example-bucket";

            }
        }

        public static string StoreStream(System.IO.Stream imageStream, string bucket, string fileName)
        {
			// The key is the local time formatted as ddMMyyyyHHmmssfff, a dot, and the text after
			// the last dot of fileName. With no dot, LastIndexOf gives -1 and Substring(0) keeps
			// the whole name, so "photo" yields "<stamp>.photo". Two uploads in the same
			// millisecond with the same extension get the same key.
			string newFileName = DateTime.Now.ToString("ddMMyyyyHHmmssfff") + "." + fileName.Substring(fileName.LastIndexOf('.') + 1);

            try
            {
                AmazonS3Client S3Client = new AmazonS3Client(RegionEndpoint.USWest2);

                PutObjectRequest putRequest = new PutObjectRequest();
                putRequest.BucketName = bucket;
				putRequest.Key = newFileName;
                putRequest.InputStream = imageStream;
                // PublicRead lets the returned URL be fetched without a signed request.
                putRequest.CannedACL = S3CannedACL.PublicRead;

                S3Client.PutObject(putRequest);
            }
            catch (System.Exception)
            {
            }

            return s3UrlBase + "/" + bucket + "/" + newFileName;
        }
		/// <summary>
		/// fileName here is the S3 key itself, so it must be the timestamped name that StoreStream
		/// produced, not the caller's original name.
		/// </summary>
		public static void Delete(string bucket, string fileName)
		{
			AmazonS3Client S3Client = new AmazonS3Client(RegionEndpoint.USWest2);
			S3Client.DeleteObject(new DeleteObjectRequest() { BucketName = bucket, Key = fileName });
		}
    }
}
