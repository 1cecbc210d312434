namespace EntityModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A shop member; PassWord holds the encoded password.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class Member
    {
        [DataMemberAttribute()]
        public int Id { get; set; }

        [DataMemberAttribute()]
        public string Email { get; set; }

        [DataMemberAttribute()]
        public string PassWord { get; set; }
    }
}
