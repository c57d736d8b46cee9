// Namespace imported by the chart models.
namespace GarvoTix.PopUp.Utility
{
}
