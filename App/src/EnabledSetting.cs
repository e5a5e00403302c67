namespace App
{
    public enum EnabledSetting
    {
        Disabled,
        Enabled = 1
    }
}
