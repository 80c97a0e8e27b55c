/*
 * Builds one board message from its JSON. It reads whether the sender is the given mid, the ids,
 * nickname, post time and leader card id, and parses the body by its [d]-separated prefix into
 * either a stamp reference or text. The properties expose the parsed values read-only; only
 * _isSelf is a public field.
 */
using System;
using System.Collections.Generic;

namespace Torrenia.Fc.Chat
{
    public class ChatMessageInfo
    {
        public enum MessageType
        {
            Text,
            Stamp,
        }

        private int _userId;
        public bool _isSelf;
        private MessageType _type;
        private int _stampId;
        private int _groupId;
        private string _message;
        private int _messageId;
        private string _name;
        private DateTime _time;
        private int _cardId;

        public ChatMessageInfo(Dictionary<string, object> json, int mid)
        {
            // A message counts as the player's own when its mid equals the mid passed in.
            _isSelf = (mid == JsonObject.GetIntegerForKey(json, "mid")) ? true : false;
            _messageId = JsonObject.GetIntegerForKey(json, "bbs_id");
            _name = JsonObject.GetStringForKey(json, "nickname");
            DateTime dt;
            string key = JsonObject.GetStringForKey(json, "idate");
            // A missing or unparsable idate falls back to the current local time instead of
            // failing.
            _time = (DateTime.TryParse(key, out dt)) ? dt : DateTime.Now;

            Dictionary<string, object> leaderCard = JsonObject.GetJsonDicForKey(json, "leader_card");
            _cardId = JsonObject.GetIntegerForKey(leaderCard, "card_id");

            setMessage(json);
        }

        private void setMessage(Dictionary<string, object> json)
        {
            string[] splitString;
            // Turns <br> back into newlines, reversing what posting does.
            string tmp = (JsonObject.GetStringForKey(json, "message") ?? string.Empty).Replace("<br>", "\n");
            // Split keeps empty parts, so "Text[d]a[d]b" gives three parts. The text branch below
            // keeps everything after the prefix, not just the second part.
            splitString = tmp.Split(new string[] {"[d]"}, StringSplitOptions.None);
            if (splitString.Length > 0)
            {
                // A stamp body must be "Stamp[d]<group>-<stamp>" with both ids parsing as
                // integers; "Stamp[d]3-12" gives group 3 and stamp 12. Any other stamp body
                // becomes the text "エラー".
                if (splitString[0] == "Stamp")
                {
                    string[] stampData = splitString.Length > 1
                        ? splitString[1].Split(new string[] {"-"}, StringSplitOptions.None)
                        : new string[0];
                    int groupId;
                    int stampId;
                    if (stampData.Length > 1 && int.TryParse(stampData[0], out groupId) && int.TryParse(stampData[1], out stampId))
                    {
                        _type = MessageType.Stamp;
                        _groupId = groupId;
                        _stampId = stampId;
                        _message = "Stamp";
                        return;
                    }

                    _type = MessageType.Text;
                    _message = "エラー";
                    return;
                }

                _type = MessageType.Text;
                // Drops the first seven characters, whatever they are, so "Text[d]hi" gives "hi".
                // A body shorter than seven characters becomes "エラー". A body of exactly seven
                // gives an empty string, which the list view-model then drops.
                _message = tmp.Length >= "Text[d]".Length ? tmp.Substring("Text[d]".Length) : "エラー";
            }
            else
            {
                _type = MessageType.Text;
                _message = "エラー";
            }
        }

        public MessageType _Type
        {
            get { return _type; }
        }

        public int _StampId
        {
            get { return _stampId; }
        }

        public int _GroupId
        {
            get { return _groupId; }
        }

        public string _Message
        {
            get { return _message; }
        }

        public int _MessageId
        {
            get { return _messageId; }
        }

        public string _Name
        {
            get { return _name; }
        }

        public DateTime _Time
        {
            get { return _time; }
        }

        public int _CardId
        {
            get { return _cardId; }
        }
    }
}
