/*
 * A base class for tuned assets. It stores a hash of its own JSON serialization in a serialized
 * field and recomputes it both when Unity validates the asset in the editor and on every read of
 * Hash. A read therefore reflects the current field values, even if the stored field is stale.
 */
using UnityEngine;
using JsonFx.Json;
using Extensions;


namespace Torrenia.Fc.FlappyCircus
{
    public abstract class ValidateScriptableObject : ScriptableObject
    {
        [SerializeField]
        private string hash;

        protected ValidateScriptableObject() { }

        public string Hash
        {
            get
            {
                UpdateHash();
                return hash;
            }
        }

        void OnValidate()
        {
            UpdateHash();
        }

        /// <summary>
        /// Virtual, so a derived asset can change what goes into the hash.
        /// </summary>
        protected virtual void UpdateHash()
        {
            var json = JsonWriter.Serialize(this);
            hash = json.GetHash();
        }
    }
}
