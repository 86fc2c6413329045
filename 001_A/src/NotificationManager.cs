using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotificationManager : MonoBehaviour {
	
	public NotificationModal notificationModal;
	public NotificationInformationCenter notificationInformationCenter;
	public NotificationYesNoModal notificationYesNoModal;
	public NotificationYesNoUnlockModal notificationYesNoUnlockModal;
	public NotificationTop notificationTop;

	private Queue<string> notificationsModal = new Queue<string>();
	private Queue<TopNotification> notificationsTop = new Queue<TopNotification>();

	// Callbacks invoked by the notifications
	public delegate void NotificationCallback();
	public delegate void NotificationYesCallback();
	public delegate void NotificationNoCallback();

	// Awake
	private void Awake()
	{
		Globals.instance.notificationManager = this;
	}

	// Show notification in top section
	public void ShowTop(string text, float duration = 1f, NotificationCallback callback = null)
	{
		notificationTop.ShowNotification(text, duration, callback);
	}

	// Hide notification in top section
	public void HideTop()
	{
		if(notificationTop.gameObject.activeInHierarchy)
			notificationTop.HideNotification();
	}

	// Hide notification in information center
	public void HideInformationCenter()
	{
		if(notificationInformationCenter.gameObject.activeInHierarchy)
			notificationInformationCenter.Hide();
	}

	// Called back by the information center once it has hidden itself; nothing waits on it
	public void OnInformationCenterHidden()
	{
	}

	// Show notification in modal
	public void ShowModal(string text)
	{
		notificationModal.ShowNotificationModal(text);
	}

	// Show notification in information center
	public void ShowInformationCenter(string text, float duration)
	{
		notificationInformationCenter.Show(text, duration);
	}

	// Show notification in yes no modal
	public void ShowYesNoModal(string text, NotificationYesCallback yes, NotificationNoCallback no)
	{
		notificationYesNoModal.ShowNotificationYesNoModal(text, yes, no);
	}

	// Show notification in yes no unlock modal
	public void ShowYesNoUnlockModal(string title, string subTitle, string prompt, int needed, NotificationYesCallback yes, NotificationNoCallback no)
	{
		notificationYesNoUnlockModal.ShowNotificationYesNoUnlockModal(title, subTitle, prompt, needed, yes, no);
	}

	// Add _Notification_ to the top notification queue
	public void AddNotificationTop(string text, float duration = 1f, NotificationCallback callback = null)
	{
		if(notificationTop.gameObject.activeInHierarchy)
			notificationsTop.Enqueue(new TopNotification(text, duration, callback));
		else
			ShowTop(text, duration, callback);
	}

	// Add _Notification_ to the modal notification queue
	public void AddNotificationModal(string text)
	{
		if(notificationModal.gameObject.activeInHierarchy)
			notificationsModal.Enqueue(text);
		else
			ShowModal(text);
	}

	// Show the next notification in the modal notification queue, if there is one
	public void ShowNextModal()
	{
		if(notificationsModal.Count > 0)
			ShowModal(notificationsModal.Dequeue());
	}

	// Show the next notification in the top notification queue, if there is one
	public void ShowNextTop()
	{
		if(notificationsTop.Count > 0)
		{
			TopNotification notification = notificationsTop.Dequeue();
			ShowTop(notification.id, notification.duration, notification.callback);
		}
	}

	// Queued top notification
	private sealed class TopNotification
	{
		public string id;
		public float duration;
		public NotificationCallback callback;

		public TopNotification(string id, float duration, NotificationCallback callback)
		{
			this.id = id;
			this.duration = duration;
			this.callback = callback;
		}
	}
}
