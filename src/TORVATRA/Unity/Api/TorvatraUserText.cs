/*
 * User text record. The implicit operator from UserText copies every field across, and the two
 * time properties carry a converter whose date pattern is fixed.
 */
using System;
using System.ComponentModel;
    
namespace TORVATRA.Unity.Api
{
    [Serializable]
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraUserText
    {
        public TorvatraUserText(){}

        public string TextId
        {
            get;
            set;
        }

        public string AppId
        {
            get;
            set;
        }

        public string AuthorId
        {
            get;
            set;
        }

        public string OwnerId
        {
            get;
            set;
        }

        public string Data
        {
            get;
            set;
        }

        public UserTextStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Parsed and formatted with the fixed pattern of CustomDateTimeConverter below; null means
        /// no time was given.
        /// </summary>
        [TypeConverter(typeof(CustomDateTimeConverter))]
        public DateTime? CreatedTime
        {
            get;
            set;
        }

        [TypeConverter(typeof(CustomDateTimeConverter))]
        public DateTime? ModifiedTime
        {
            get;
            set;
        }

        #region For IEntry handling hack.

        public static implicit operator TorvatraUserText(UserText other)
        {
            TorvatraUserText o = new TorvatraUserText();
            o.TextId = other.textId;
            o.AppId = other.appId;
            o.AuthorId = other.authorId;
            o.OwnerId = other.ownerId;
            o.Data = other.data;
            // The enum is chosen by the numeric value of status, not by name, so both sides must
            // agree on the numbers.
            o.Status = (UserTextStatus)other.status.Value;
            o.CreatedTime = other.ctime;
            o.ModifiedTime = other.mtime;
            return o;
        }

        /// <summary>
        /// The getter always returns the fixed pattern: four-digit year, month and day, a literal T
        /// (escaped so it is not read as a format letter), then 24-hour time with no fraction or
        /// offset. A value assigned through the setter is stored in the base but not read back
        /// here.
        /// </summary>
        private class CustomDateTimeConverter : TorvatraDateTimeConverter
        {
            public override string FormatString
            {
                get
                {
                    return "yyyy-MM-dd\\THH:mm:ss";
                }
                set
                {
                    base.FormatString = value;
                }
            }
        }
        #endregion
    }
}
