/*
 * An SDK for the platform that starts with a name and reports its state as SdkInfo.
 */
namespace PlatformSdk {
    public interface IPlatformSdk {
        SdkInfo Info { get; }
        void Init(string name);
    }
}
