/*
 * Holds one user profile and maps it to and from the Person type used for JSON. The two directions
 * are not mirror images. Person carries a single address and a DateTime birthday, while this class
 * keeps an address list and a string birthday, so each direction converts those two fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraPerson
    {
        public TorvatraPerson() { }

        public string Id { get; set; }

        public string Nickname { get; set; }

        public string DisplayName { get; set; }

        public string AboutMe { get; set; }

        public string Birthday { get; set; }

        public IList<TorvatraAddress> Addresses { get; set; }

        public string ProfileUrl { get; set; }

        public string ThumbnailUrl { get; set; }

        public string ThumbnailUrlSmall { get; set; }

        public string ThumbnailUrlLarge { get; set; }

        public string ThumbnailUrlHuge { get; set; }

        public string Gender { get; set; }

        public string Age { get; set; }

        public string BloodType { get; set; }

        public bool HasApp { get; set; }

        public string UserType { get; set; }

        public Person Compat()
        {
            var person = new Person();
            person.id = this.Id;
            person.nickname = this.Nickname;
            person.displayName = this.DisplayName;
            person.aboutMe = this.AboutMe;
            // Birthday is parsed with DateTime.Parse under the current culture. Text it cannot
            // read throws FormatException, and null maps to no birthday.
            person.birthday = this.Birthday == null ? (DateTime?)null : DateTime.Parse(this.Birthday);
            // Only the first address is kept, and the result is null when the list is empty.
            // Addresses must not be null, or Select throws.
            person.addresses = this.Addresses.Select(x => x.Compat()).ToList().FirstOrDefault();
            person.profileUrl = this.ProfileUrl;
            person.thumbnailUrl = this.ThumbnailUrl;
            person.thumbnailUrlSmall = this.ThumbnailUrlSmall;
            person.thumbnailUrlLarge = this.ThumbnailUrlLarge;
            person.thumbnailUrlHuge = this.ThumbnailUrlHuge;
            person.gender = this.Gender;
            person.age = this.Age;
            person.bloodType = this.BloodType;
            person.hasApp = this.HasApp;
            person.userType = this.UserType;
            return person;
        }

        public static implicit operator TorvatraPerson(Person other)
        {
            var person = new TorvatraPerson();
            person.Id = other.id;
            person.Nickname = other.nickname;
            person.DisplayName = other.displayName;
            person.AboutMe = other.aboutMe;
            // Formatted with the default DateTime.ToString of the current culture, so the string
            // includes a time part.
            person.Birthday = other.birthday.HasValue ? other.birthday.Value.ToString() : null;
            // Always holds exactly one element, the converted single address.
            person.Addresses = new List<TorvatraAddress>() { (TorvatraAddress)other.addresses };
            person.ProfileUrl = other.profileUrl;
            person.ThumbnailUrl = other.thumbnailUrl;
            person.ThumbnailUrlSmall = other.thumbnailUrlSmall;
            person.ThumbnailUrlLarge = other.thumbnailUrlLarge;
            person.ThumbnailUrlHuge = other.thumbnailUrlHuge;
            person.Gender = other.gender;
            person.Age = other.age;
            person.BloodType = other.bloodType;
            // A missing hasApp value reads as false.
            person.HasApp = other.hasApp.HasValue && other.hasApp.Value;
            person.UserType = other.userType;
            return person;
        }
    }
}
