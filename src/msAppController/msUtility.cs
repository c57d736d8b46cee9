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
}
