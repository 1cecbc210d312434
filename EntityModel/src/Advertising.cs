/*
 * A plain data-contract record for an advertising module: an integer key and three strings, with
 * object identity kept as a reference when it is serialized.
 */
namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// An advertising module, looked up by its Names.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Advertising
    {
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Name { get; set; }

        [DataMemberAttribute()]
        public string Names { get; set; }

        [DataMemberAttribute()]
        public string Contents { get; set; }
    }
}
