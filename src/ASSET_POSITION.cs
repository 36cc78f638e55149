// Where an asset is read from: a Resources path or a file path on disk.
public enum ASSET_POSITION
{
    AP_RESOURCES, AP_ABSOLUTE_PATH
}
