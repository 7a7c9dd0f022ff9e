/*
 * Bridges Unity to Android ad calls. Start caches the current Android activity, and each public
 * method forwards to a Java method of the same name on it; on other platforms every method does
 * nothing. viewGet must run once a scene loads. It stores the UI canvas's reference resolution,
 * which showIcon and showNative divide by to turn Unity sizes into height ratios, and it shows the
 * banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdManager : Singleton<AdManager> {

    AndroidJavaClass jc;
    AndroidJavaObject jo;
    Vector2 viewInitScreen;

    // Use this for initialization
    void Start () {
        if(Application.platform == RuntimePlatform.Android){
            //连接插件的Activity
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // jo is set only on Android, which is why every method checks the platform before
            // using it.
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
	}
    
    //返回
    public void onBack(){
        if(Application.platform == RuntimePlatform.Android){
            jo.Call("onBack");
        }
    }

    //显示插屏广告
    public void showInterstitial(string s){
        if(Application.platform == RuntimePlatform.Android){
            jo.Call("showInterstitial", s);
        }
    }
    //显示视频广告
    public void showVideo(){
        if(Application.platform == RuntimePlatform.Android){
            jo.Call("showVideo");
        }
    }
    //显示icon 传递x,y会反相，y为负数
    public void showIcon(float height, float x, float y){
        if(Application.platform == RuntimePlatform.Android){
            //高度缩放百分比
            float scaleY = height / viewInitScreen.y;
            // Example: height 100 and x 300 give realX = |300 - 50| = 250. With Screen.height 1280
            // and y 1000, realY = |1000 - 1280 + 50| = 230. With a 1920-high reference, scaleY =
            // 100 / 1920 ≈ 0.052.
            float realX = Mathf.Abs(x - height / 2);
            float realY = Mathf.Abs(y - Screen.height + height / 2);

            jo.Call("showIcon", scaleY, realX, realY);
        }
    }
    //关闭icon
    public void hideIcon(){
        if(Application.platform == RuntimePlatform.Android){
            jo.Call("hideIcon");
        }
    }
    //显示大适配广告
    public void showNative(float y){
        if(Application.platform == RuntimePlatform.Android){
            //高度缩放百分比
            float scaleY = Mathf.Abs(y) / viewInitScreen.y;
            //需要y轴缩放比例，原本高度为100，实际为100 * scaleY
            jo.Call("showNative", scaleY);
        }
    }    
    //关闭大适配广告
    public void hideNative(){
        if(Application.platform == RuntimePlatform.Android){
            jo.Call("hideNative");
        }
    }
    //需要在场景加载的时候调用
    public void viewGet(){
        viewInitScreen = GameObject.FindGameObjectWithTag("UI").GetComponent<CanvasScaler>().referenceResolution;
        //显示banner
        if(Application.platform == RuntimePlatform.Android){
            jo.Call("showBanner");
        }
    }
}
