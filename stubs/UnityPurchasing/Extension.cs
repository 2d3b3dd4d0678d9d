// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension: the purchasing module interface.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
