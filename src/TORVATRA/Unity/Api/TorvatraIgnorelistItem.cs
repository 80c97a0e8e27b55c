/*
 * Holds one ignore-list entry, pairing an owner id with a target id, and converts it to and from
 * the lower-case Ignorelist type. Compat writes OwnerId to id and TargetId to ignorelistId, and
 * the implicit operator reads them back through the two-argument constructor.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using TORVATRA.Unity;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    /**
     * The Ignorelist struct looks like:
     * {"id":string, "ignorelistId":string}
     **/
    [Serializable, Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraIgnorelistItem
    {
        public TorvatraIgnorelistItem()
        {
        }

        public TorvatraIgnorelistItem(string ownerId, string targetId)
        {
            OwnerId = ownerId;
            TargetId = targetId;
        }

        public string OwnerId { get; set; }
        public string TargetId { get; set; }

        public Ignorelist Compat()
        {
            var a = new Ignorelist();
            a.id = this.OwnerId;
            a.ignorelistId = this.TargetId;
            return a;
        }

        public static implicit operator TorvatraIgnorelistItem(Ignorelist other)
        {
            return new TorvatraIgnorelistItem(other.id, other.ignorelistId);
        }
    }
}
