//! An IP camera row: its item shows the camera's frames.
public interface syvelinIGui3dEveIPCameraProController : syvelinIGui3dBaseController
{
}
