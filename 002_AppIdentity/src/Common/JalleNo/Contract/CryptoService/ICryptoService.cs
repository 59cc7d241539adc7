/*
 * Defines a WCF service contract with three operations, each returning a byte array.
 */
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Common.JalleNo.Contract.CryptoService
{
    /// <summary>
    /// Clients must use this same Namespace and Name for their messages to match the contract.
    /// </summary>
    [ServiceContract(Namespace = "http://services.contracts.dratedex.com/syc2service", Name = "ICryptoService")]
    public interface ICryptoService
    {
        /// <summary>
        /// An explicit Name keeps the wire operation name fixed even if the method is renamed.
        /// </summary>
        [OperationContract(Name = "PrepareAnimationOnPNGformatting")]
        byte[] PrepareAnimationOnPNGformatting(byte[] shadowDepth, byte[] universalIdentificationBitmap);

        [OperationContract(Name = "ReturnBitmapAnimatedElement")]
        byte[] ReturnBitmapAnimatedElement(byte[] BitmapPaxmlBytes, byte[] ValidBitmap83Bytes);

        [OperationContract(Name = "GetClassicDeviceProperties")]
        byte[] GetClassicDeviceProperties(string drive);
    }
}
