namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// Event values CommunicationTopModel caches for the other communication screens.
    /// </summary>
    public static class CacheInstance
    {
        public static int ticketItemId
        {
            get
            {
                return Cache.getInstance().get<int>("Communication-ticketItemId");
            }
            set
            {
                Cache.getInstance().set("Communication-ticketItemId", value);
            }
        }

        public static string backgroundAssetUrl
        {
            get
            {
                return Cache.getInstance().get<string>("Communication-backgroundAssetUrl");
            }
            set
            {
                Cache.getInstance().set("Communication-backgroundAssetUrl", value);
            }
        }

        public static string characterAssetUrl
        {
            get
            {
                return Cache.getInstance().get<string>("Communication-characterAssetUrl");
            }
            set
            {
                Cache.getInstance().set("Communication-characterAssetUrl", value);
            }
        }

        public static string talkmanualAssetUrl
        {
            get
            {
                return Cache.getInstance().get<string>("Communication-talkmanualAssetUrl");
            }
            set
            {
                Cache.getInstance().set("Communication-talkmanualAssetUrl", value);
            }
        }

        public static int maxCommunicationLevel
        {
            get
            {
                return Cache.getInstance().get<int>("Communication-maxCommunicationLevel");
            }
            set
            {
                Cache.getInstance().set("Communication-maxCommunicationLevel", value);
            }
        }
    }
}
