namespace PriveNex.Models
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.3.4.0 (Newtonsoft.Json v12.0.0.2)")]
    public enum TrialPeriodTypes
    {
        NONE = 0,
        PROFESSIONAL = 1,
        ENTERPRISE = 2,
        DEALER = 3,
    }
}
