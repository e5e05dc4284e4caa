/*
 * Starts the iCloud key-value store through the iCloudManager singleton. Once start-up reports
 * success, it stores a string, a float and a UTF-8 byte array under fixed keys.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {

    // Use this for initialization
    void Start() {
        InitICloud();

    }

    void TestICloud()
    {
        ISN_Singleton<iCloudManager>.Instance.setString("TestStringKey", "Hello World");
        ISN_Singleton<iCloudManager>.Instance.setFloat("TestFloatKey", 1.1f);
        string str = "hello world";
        System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
        byte[] buffer = enc.GetBytes(str);
        ISN_Singleton<iCloudManager>.Instance.setData("TestByteKey", buffer);

    }


    void InitICloud()
    {
        // Subscribes before init() so that the init result event is not raised before a handler is
        // attached.
        iCloudManager.OnCloundInitAction += OnCloundInitAction;
        iCloudManager.OnCloudDataReceivedAction += HandleOnCloudDataReceivedAction;
        ISN_Singleton<iCloudManager>.Instance.init();
    }

    void OnDestroy()
    {
        // The events are static and would keep calling this component after it is destroyed unless
        // detached here.
        iCloudManager.OnCloundInitAction -= OnCloundInitAction;
        iCloudManager.OnCloudDataReceivedAction -= HandleOnCloudDataReceivedAction;
    }

    void OnCloundInitAction(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            TestICloud();
        }
    }

    void HandleOnCloudDataChangedAction()
    {
    }

    void HandleOnCloudDataReceivedAction(iCloudData data)
    {
    }
}
