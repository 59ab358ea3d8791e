/*
 * Turns a user entity into display strings for views: the profile type becomes its enum
 * description and both dates become text. ConvertToModel overwrites this instance's fields and
 * returns it.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Util;

namespace PriraTia.VelnoVo.Models
{
	public class UserModel : IModelConverter<User, UserModel>
	{
		public int Id { get; set; }

		public string Email { get; set; }

		public string Name { get; set; }

		public string ProfileType { get; set; }

		public string DtUpdate { get; set; }

		public string DtInsert { get; set; }


		public UserModel ConvertToModel(User user)
		{
			Id = user.Id;
			Email = user.Email;
			Name = user.Name;
			// A profile value of zero or below yields an empty string; any positive value shows
			// its enum description.
			ProfileType = (int)user.ProfileType > 0 ? EnumHelper.GetDescription(user.ProfileType) : string.Empty;
			// Gives a two-digit day and month and a four-digit year, and drops the time of day.
			DtInsert = user.DtInsert.ToString("dd/MM/yyyy");
			DtUpdate = user.DtUpdate.ToString("dd/MM/yyyy");

			return this;
		}
	}
}
