//! How a camera gives its frames: Jpeg, one JPEG picture for each HTTP request to its url.
public enum EIPCameraFormat
{
    Jpeg
}
