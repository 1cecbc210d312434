namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A picture of a product (PruductId); the product's AlbumId names its home picture.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class ProductAlbum
    {
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Url { get; set; }

        [DataMemberAttribute()]
        public int PruductId { get; set; }

        [DataMemberAttribute()]
        public bool IsHome { get; set; }

        [DataMemberAttribute()]
        public int DisplayOrder { get; set; }
    }
}
