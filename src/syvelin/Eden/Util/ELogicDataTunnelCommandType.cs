// The commands of the logic tunnel: ToString().ToLower() of a name is its wire form.
public enum ELogicDataTunnelCommandType
{
    Unknown,
    Request,
    Response
}
