/*
 * Moves the SDK state from NONE to WAITING on the first Init call, reads an app key, then marks
 * the SDK as failed with a not-supported message.
 */
using UnityEngine;

namespace PlatformSdk {
    public class SdkInitializer : MonoBehaviour, IPlatformSdk {
        #region [ Properties ]
        private SdkInfo _info;
        public SdkInfo Info { 
            get { return _info; }
            private set { _info = value; } 
        }
        #endregion

        #region [ Fields ]
        private string appKey = string.Empty;
        #endregion
        
        #region [ Public Methods ]

        public void Init(string name)
        {
            // The guard makes Init do its work once, because after the first call the status is no
            // longer NONE and later calls return at once.
            if(Info.status == SDKStatus.NONE){
                Info = new SdkInfo(name, SDKStatus.WAITING, "Start initializing.");
                InitSDK();
            }
        }

        private void InitSDK(){
            appKey = LinkConfig.SdkInfo.GetKey("yLZfSfmXGQR1259pOqa029Zr4728nvlXEq");
            _info.status = SDKStatus.FAILED;
            _info.message = "Platform is not supported";
        }
        #endregion
    }
}
