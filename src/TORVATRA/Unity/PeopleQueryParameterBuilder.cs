/*
 * Builds People request parameters. Fields, count and startIndex pass straight through to the base
 * builder, while hasApp is stored in the base builder's single filter triple of filterBy, filterOp
 * and filterValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORVATRA.Unity
{
	/// <summary>
	/// Parameter builder for People REST API.
	/// </summary>
	public class PeopleQueryParameterBuilder : QueryParameterBuilder
	{
        /// <summary>
        /// Get or set specific fields you want to retrieve from the API. 
        /// If not set, every field will be populated.
        /// </summary>
        public List<String> fields {
            get { return base.fields; }
            set { base.fields = value; }
        }

        /// <summary>
        /// Get or set max number of entries to retrieve.
        /// If not set, default value will be used.
        /// </summary>
        public int? count {
            get { return base.count; }
            set { base.count = value; }
        }

        /// <summary>
        /// Get or set the first entry's index to retrieve.
        /// If not set, default value will be used.
        /// </summary>
        public int? startIndex {
            get { return base.startIndex; }
            set { base.startIndex = value; }
        }

        /// <summary>
        /// Whether the user has installed the current app.
        /// </summary>
        public bool? hasApp {
            get {
                // Returns null whenever another filter, or no filter, is set; returns true only
                // when filterValue is exactly "true".
                if (this.filterBy == "hasApp") {
                    return this.filterValue == "true";
                }

                return null;
            }
            set {
                // Setting hasApp overwrites any other filter, and null clears all three fields
                // even if they held a different filter. Example: false stores hasApp, equals and
                // "false", and reads back as false.
                if (value != null) {
                    this.filterBy = "hasApp";
                    this.filterOp = "equals";
                    this.filterValue = value.Value ? "true" : "false";
                }
                else {
                    this.filterBy = null;
                    this.filterOp = null;
                    this.filterValue = null;
                }
            }
        }
	}
}
