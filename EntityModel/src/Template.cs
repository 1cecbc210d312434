namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A page template; nothing reads more than its key.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Template
    {
        [DataMemberAttribute()]
        public int Id { get; set; }
    }
}
