/*
 * A lazily created shared center keeps one multicast delegate for each NotificationType in a fixed
 * array of ten. Listeners subscribe or unsubscribe by type, and PostNotification calls every
 * delegate registered for the note's type at once, on the caller's thread.
 */
using UnityEngine;

public class NotificationCenter {

    private static NotificationCenter defaultCenter;

    /// <summary>
    /// The enum value is the array index, so any type whose value falls outside 0 to 9 throws
    /// IndexOutOfRangeException.
    /// </summary>
    OnNotificationDelegate[] listeners = new OnNotificationDelegate[10];

    public static NotificationCenter DefaultCenter(){
        if (defaultCenter == null) {
            defaultCenter = new NotificationCenter();
        }
        return defaultCenter;
    }

    public void AddListener(NotificationType type, OnNotificationDelegate newListenerDelegate){
        int index = (int)type;
        // Adding to an empty slot stores the delegate itself, and adding the same delegate twice
        // makes it run twice per post.
        listeners[index] += newListenerDelegate;
    }

    public void RemoveListener(NotificationType type, OnNotificationDelegate listenerDelegate){
        int index = (int)type;
        // Removing the last delegate leaves the slot null, which is why posting checks for null.
        listeners[index] -= listenerDelegate;
    }

    public void PostNotification(Notification note){
        int index = (int)note.type;
        if(listeners[index] != null)
            listeners[index].Invoke(note);
    }

    public void PostNotification(NotificationType type){
        PostNotification (type, null);
    }

    public void PostNotification(NotificationType type, object data){
        PostNotification (new Notification(type, data));
    }

}

public class Notification {

    public NotificationType type;
    public object data;

    public Notification(NotificationType type){
        this.type = type;
        this.data = null;
    }

    public Notification(NotificationType type, object data){
        this.type = type;
        this.data = data;
    }
}
