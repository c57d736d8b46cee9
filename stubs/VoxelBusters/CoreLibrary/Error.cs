// Stands in for Essential Kit (VoxelBusters): VoxelBusters.CoreLibrary.Error, the error a service hands its callback.
namespace VoxelBusters.CoreLibrary
{
    public class Error
    {
        private string _description = "";

        public string Description { get { return _description; } }
    }
}
