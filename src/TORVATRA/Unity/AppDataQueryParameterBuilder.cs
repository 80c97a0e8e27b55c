/*
 * Restricts AppData requests to chosen fields by making the base builder's fields member public;
 * get and set go straight to the base, which holds the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORVATRA.Unity
{
	/// <summary>
	/// Parameter builder for AppData REST API.
	/// </summary>
	public class AppDataQueryParameterBuilder : QueryParameterBuilder
	{
        /// <summary>
        /// Get or set specific fields you want to retrieve from the API. 
        /// If not set, every field will be populated.
        /// </summary>
        public List<String> fields {
            get { return base.fields; }
            set { base.fields = value; }
        }
	}
}
