namespace PriveNex.Models
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.3.4.0 (Newtonsoft.Json v12.0.0.2)")]
    public enum UserPersonalStatus
    {
        Available = 0,

        NotAvailable = 1,

        DoNotDisturb = 2,

        Away = 3,

        BackInAMinute = 4,

        Invisible = 5,
    }
}
