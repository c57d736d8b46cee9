//! An IP camera row: the shared row part, whose item shows the frames that MediaStreamManager hands it.
public class syvelinGui3dEveIPCameraProController : syvelinGui3dEveRowProController, syvelinIGui3dEveIPCameraProController
{
}
