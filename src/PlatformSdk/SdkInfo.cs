/*
 * Holds an SDK's name, its status and a message; the constructor sets all three fields.
 */
namespace PlatformSdk {
    public struct SdkInfo {
        public string name;
        public SDKStatus status;
        public string message;

        public SdkInfo(string name, SDKStatus status, string message) {
            this.name = name;
            this.status = status;
            this.message = message;
        }
    }
}
