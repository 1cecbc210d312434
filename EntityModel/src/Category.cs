namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A product category; the category with Id 1 is the root, so a top-level category has ParentCategoryId 1.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Category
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

        [DataMemberAttribute()]
        public string PictureUrl { get; set; }

        [DataMemberAttribute()]
        public int ParentCategoryId { get; set; }
    }
}
