/*
 * Schedules Android local reminders for when the app is left, and clears them when it returns. The
 * object survives scene loads. Start and every resume cancel all pending notifications. Pausing or
 * quitting cancels them and then schedules a fresh series, so series never stack. SetNotice builds
 * 59 notifications three days apart, rotating three messages and sounds, and SendNotice numbers
 * each one with labelSeq, which ResetNotice sets back to zero.
 */
using UnityEngine;

public class LocalNotificationManager : MonoBehaviour {
/// <summary>
/// Cap on labelSeq; one SetNotice call uses ids 1 to 59, so it stays below this.
/// </summary>
private const int maxNotification = 100;
private int labelSeq;
public Area730.Notifications.NotificationBuilder builder;
private bool NotifyExist;
private UserData userData;

    // Use this for initialization
               
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }
               
    // Use this for initialization
    void Start () {
        userData = UserData.instance;
    
        ResetNotice();
    }

    // Update is called once per frame
    void Update () {
    }

    void OnApplicationQuit(){
        ResetNotice();
        SetNotice();
    }
               
    void OnApplicationPause(bool pause){
        if (pause) {
            ResetNotice();
            SetNotice();
        }else{
            Debug.Log ("**********------------- Application OnResume ---------------*************");
            ResetNotice();
            }
    }
               
    void SetNotice(){
        if (userData == null){
            return;
        }

        //チュートリアルの進行状態40(シンデレラ倒し直前)以降の場合
        if(userData.data.tutoProgress <= 40){
            return;
        }

        Debug.Log ("**************** Comback notice");
        //ノーティスの種類を一定間隔で切り替え
        int noticeKind = 0;
        long time = 0;
        for(int i = 1; i < 60; i++) {
            // Delay in seconds, cast to long before multiplying: i = 1 gives 259200 (three days),
            // and i = 59 gives 177 days.
            time = (long) 3 * 24 * 3600 * i;    //3日
            // Kinds cycle 0, 1, 2, 0 and so on, so the message and sound change with each
            // three-day step.
            if(noticeKind == 0) {
                SendNotice("ノラが遊んで欲しそうです", time, "se_cat_normal"); noticeKind++;
            } else if (noticeKind == 1) {
                SendNotice("ノラが寂しがっています", time, "se_cat_weak"); noticeKind++;
            } else if (noticeKind >= 2) {
                SendNotice("ノラが呼んでいます", time, "se_cat_damage"); noticeKind = 0;
            }
        }
        NotifyExist = true;
    
        Debug.Log("################################### set local notif end");
    
        UserData.Save();
    }
               
    void SendNotice(string text, long setsec, string soundName) {
        labelSeq++;
        if (labelSeq >= maxNotification) {
            return;
        }else{
            int seq = labelSeq;
            string title = "ひとりぼっちのノラ";
            // Converted to milliseconds before setDelay: 259200 seconds becomes 259200000.
            setsec = setsec * 1000;
             builder = new Area730.Notifications.NotificationBuilder(seq, title, text)
               .setAlertOnlyOnce(true)
               .setDelay(setsec)
               .setSmallIcon("icon_144")
               .setSound(soundName)
               .setTicker(text);
             Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
               }
    }

    void ResetNotice()
    {
        Debug.Log ("Reset Notification");
        Area730.Notifications.AndroidNotifications.cancelAll ();
        labelSeq = 0;
        NotifyExist = false;
    }
}
