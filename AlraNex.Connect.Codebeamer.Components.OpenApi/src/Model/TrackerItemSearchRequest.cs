using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemSearchRequest
    /// </summary>
    [DataContract(Name = "TrackerItemSearchRequest")]
    public partial class TrackerItemSearchRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemSearchRequest" /> class.
        /// </summary>
        public TrackerItemSearchRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemSearchRequest" /> class.
        /// </summary>
        public TrackerItemSearchRequest(string queryString = default)
        {
            this.QueryString = queryString;
        }

        /// <summary>
        /// Gets or Sets QueryString
        /// </summary>
        [DataMember(Name = "queryString", EmitDefaultValue = false)]
        public string QueryString { get; set; }
    }
}
