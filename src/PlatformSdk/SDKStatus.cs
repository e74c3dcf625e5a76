/*
 * States an SdkInfo can report for an SDK: none, waiting or failed.
 */
namespace PlatformSdk {
    public enum SDKStatus {
        NONE,
        WAITING,
        FAILED
    }
}
