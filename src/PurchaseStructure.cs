using UnityEngine;


/// <summary> 한번 유료결제 되고 끊어졌을때 다시 보내 처리하기위한 구조체
/// </summary>
public class PurchaseStructure {
    // from Purchase entity
    public string orderId;
    public string productId;
    public string developerPayload;
    public string type;
    public long purchaseTime;
    public string purchaseToken;
    public string signature;
    public string originalJson;
    /// <summary>
    /// Only this class can set it, so callers outside can read it but never assign it.
    /// </summary>
    public string packageName {
        get;
        private set;
    }   // private setter since not present in Google's Purchase JSON
}
