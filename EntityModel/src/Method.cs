/*
 * Declares the serializable payment-method record; the site stores Contents HTML-escaped.
 */
namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A payment method.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Method
    {
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Name { get; set; }

        [DataMemberAttribute()]
        public string Contents { get; set; }
    }
}
