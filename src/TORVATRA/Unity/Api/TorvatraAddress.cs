/*
 * Holds one formatted address string and converts it to and from the lower-case Address type.
 * Compat copies Formatted into a new Address, and the implicit operator copies formatted back into
 * a new TorvatraAddress.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using TORVATRA.Unity;
using TORVATRA.Unity.Json;

namespace TORVATRA.Unity.Api
{
    [Serializable, Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public class TorvatraAddress
    {
        public TorvatraAddress()
        {
        }

        public TorvatraAddress(string formatted)
        {
            Formatted = formatted;
        }

        public string Formatted { get; set; }

        public Address Compat()
        {
            var a = new Address();
            a.formatted = this.Formatted;
            return a;
        }

        public static implicit operator TorvatraAddress(Address other) {
            var a = new TorvatraAddress();
            a.Formatted = other.formatted;
            return a;
        }
    }
}
