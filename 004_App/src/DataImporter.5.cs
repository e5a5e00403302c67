namespace App
{
    public sealed partial class DataImporter
    {
    }
}
