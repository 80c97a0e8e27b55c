/*
 * Builds Thumbnail request parameters by translating a size enum and a VGA-adjust flag to and from
 * string entries in the base builder's _parameters map. Neither property stores anything of its
 * own, so every read reflects the map.
 */
using System;
using System.Collections.Generic;

namespace TORVATRA.Unity
{
	/// <summary>
	/// Parameter builder for Thumbnail REST API.
	/// </summary>
	public class ThumbnailQueryParameterBuilder : QueryParameterBuilder
	{
        /// <summary>
        /// If you want to get another-sized image, set this.
        /// </summary>
        public Thumbnail.Size? size {
            get {
                // The as-cast yields null for a non-string entry, and any string other than the
                // four known names falls to the default case, so both read back as null.
                string size = this._parameters["size"] as string;
                if (size != null) {
                    switch (size) {
                        case "small":
                            return Thumbnail.Size.Small;

                        case "normal":
                            return Thumbnail.Size.Normal;

                        case "large":
                            return Thumbnail.Size.Large;

                        case "huge":
                            return Thumbnail.Size.Huge;

                        default:
                            break;
                    }
                }

                return null;
            }
            set {
                // Assigning null removes the size entry rather than storing an empty value. For
                // example, Large is stored as "large" and reads back as Large.
                if (value == null) {
                    this._parameters.Remove("size");
                }
                else {
                    switch (value.Value) {
                        case Thumbnail.Size.Small:
                            this._parameters["size"] = "small";
                            break;

                        case Thumbnail.Size.Normal:
                            this._parameters["size"] = "normal";
                            break;

                        case Thumbnail.Size.Large:
                            this._parameters["size"] = "large";
                            break;

                        case Thumbnail.Size.Huge:
                            this._parameters["size"] = "huge";
                            break;

                        default:
                            // Rejects enum values outside the four named sizes, such as a cast
                            // integer.
                            throw new ArgumentOutOfRangeException("value");
                    }
                }
            }
        }

        /// <summary>
        /// If you want to get adjusting-vga image, set this.
        /// </summary>
        public bool adjustVga {
            get {
                return this._parameters.ContainsKey("adjust_vga")
                    && this._parameters["adjust_vga"] as string == "on";
            }
            set {
                // False removes the key instead of storing "off", so the getter returns false both
                // when the key is absent and for any value other than "on".
                if (value == true) {
                    this._parameters["adjust_vga"] = "on";
                }
                else {
                    this._parameters.Remove("adjust_vga");
                }
            }
        }
	}
}
