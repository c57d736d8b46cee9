// The app's shared services, reached from everywhere.
public static class msUtility
{
    private static string _instanceID = System.Guid.NewGuid().ToString();

    // The id of this app instance on the logic tunnel (sender and receiver of its messages).
    public static string InstanceID()
    {
        return _instanceID;
    }

    public static LogicDataTunnelManager logicDataTunnelManager()
    {
        return msAppController.instance.logicDataTunnelManager;
    }

    // The SHA-1 of the text's UTF-8 bytes, as lower-case hex.
    public static string SHA1HashStringForUTF8String(string text)
    {
        return System.Convert.ToHexStringLower(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(text)));
    }
}
