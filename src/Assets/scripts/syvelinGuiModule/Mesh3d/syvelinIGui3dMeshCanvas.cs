/// <summary>
/// An interface with no members, so any class may implement it.
/// </summary>
public interface syvelinIGui3dMeshCanvas
{
}
