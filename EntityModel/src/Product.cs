/*
 * Declares the serializable product record: scalar columns, foreign-key Ids and the matching
 * navigation objects. The Ids and the navigations are separate auto-properties with no fixup
 * between them, so setting one leaves the other as it was. IsReference keeps a shared object, such
 * as one Category under many products, as one instance when serialized.
 */
namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A product, with its brand, category, payment method and home picture (AlbumId).
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Product
    {
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Name { get; set; }

        [DataMemberAttribute()]
        public string Sku { get; set; }

        [DataMemberAttribute()]
        public string ShortUrl { get; set; }

        /// <summary>
        /// The site stores pipe-separated place names here, for example isHot|isPrice|isRecommend.
        /// </summary>
        [DataMemberAttribute()]
        public string ShowPlace { get; set; }

        /// <summary>
        /// Status 0 keeps a product out of the services' category lists; 1 shows it.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> Status { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> Quantity { get; set; }

        [DataMemberAttribute()]
        public Nullable<decimal> SalePrice { get; set; }

        [DataMemberAttribute()]
        public Nullable<decimal> CostPrice { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> CategoryId { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> BrandId { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> MethodId { get; set; }

        /// <summary>
        /// ProductAlbumService.IsHome sets this to the chosen album's Id; ProductAlbum is the
        /// matching navigation that GetModel fills.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> AlbumId { get; set; }

        [DataMemberAttribute()]
        public Nullable<int> DisplayOrder { get; set; }

        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> BeginTime { get; set; }

        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EndTime { get; set; }

        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreateOn { get; set; }

        [DataMemberAttribute()]
        public Nullable<bool> IsPost { get; set; }

        [DataMemberAttribute()]
        public string Contents { get; set; }

        [DataMemberAttribute()]
        public string MetaKeywords { get; set; }

        [DataMemberAttribute()]
        public string MetaDescription { get; set; }

        [DataMemberAttribute()]
        public Brand Brand { get; set; }

        [DataMemberAttribute()]
        public Category Category { get; set; }

        [DataMemberAttribute()]
        public Method Method { get; set; }

        [DataMemberAttribute()]
        public ProductAlbum ProductAlbum { get; set; }
    }
}
