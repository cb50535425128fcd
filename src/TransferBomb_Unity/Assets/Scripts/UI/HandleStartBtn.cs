/*
 * Listens on NotificationCenter for gaze-enter and click events on the named window and logs both.
 * A click starts the game through MgrTBdata only when this GameObject's GameTBButtonType is
 * StartGame. Handlers are added in Start and removed in OnDestroy with the same names and
 * delegates.
 */
using UnityEngine;

public class HandleStartBtn : MonoBehaviour {
    
    void Start () {
        NotificationCenter.Instance.AddEventHandler("Object115_Object115_Wnd_OnGazeEnter", Handler);
        NotificationCenter.Instance.AddEventHandler("Object115_Object115_Wnd", HandlerClick);

    }

    void Handler(object sender, System.EventArgs eventArgs, ref bool intercept)
    {
        Debug.Log("Object115_Object115_Wnd_OnGazeEnter enter");
    }

    void HandlerClick(object sender, System.EventArgs eventArgs, ref bool intercept)
    {
        Debug.Log("Object115_Object115_Wnd_OnClick click");

        // This object needs a GameTBButtonType, or the type check below fails.
        var btnType = this.gameObject.GetComponent<GameTBButtonType>();

        if (btnType._tbButtonType == TBButton.StartGame)
        {
            Debug.Log("游戏开始事件抛出");
            MgrTBdata.Instance.InvokeGameStart();
        }
    }

    public void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler("Object115_Object115_Wnd_OnGazeEnter", Handler);
        NotificationCenter.Instance.RemoveEventHandler("Object115_Object115_Wnd", HandlerClick);
    }
}
