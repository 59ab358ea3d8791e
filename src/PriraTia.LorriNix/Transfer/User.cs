/*
 * User entity with a name, an email, a password string and a ProfileType.
 */
using PriraTia.LorriNix.Enumerator;

namespace PriraTia.LorriNix.Transfer
{
    public class User : BaseEntity
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public ProfileType ProfileType { get; set; }
    }
}
