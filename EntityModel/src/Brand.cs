/*
 * Declares the serializable brand record: plain properties, no change tracking or navigation.
 */
namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A product brand, with its logo file under upload/brand.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Brand
    {
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Name { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> Status { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> DisplayOrder { get; set; }

        [DataMemberAttribute()]
        public string MetaKeywords { get; set; }

        [DataMemberAttribute()]
        public string MetaDescription { get; set; }

        /// <summary>
        /// The site stores the uploaded file's name here, such as shop-test.png.
        /// </summary>
        [DataMemberAttribute()]
        public string LogoUrl { get; set; }
    }
}
