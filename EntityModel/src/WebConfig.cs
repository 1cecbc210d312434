/*
 * Declares the serializable site-settings record, plain properties edited through one settings
 * form.
 */
namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The site settings; the site reads the row with Id 1.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class WebConfig
    {
        /// <summary>
        /// The settings screen shows and posts back Id 1, the row it edits.
        /// </summary>
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Name { get; set; }

        [DataMemberAttribute()]
        public string KeyWord { get; set; }

        [DataMemberAttribute()]
        public string Description { get; set; }

        [DataMemberAttribute()]
        public string Icp { get; set; }

        [DataMemberAttribute()]
        public string Email { get; set; }

        [DataMemberAttribute()]
        public string Address { get; set; }

        [DataMemberAttribute()]
        public string Tel { get; set; }

        [DataMemberAttribute()]
        public string StatisticsTool { get; set; }
    }
}
