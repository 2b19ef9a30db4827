/*
 * Schedules local notifications at start-up and keeps a PlayerPrefs record of each one, so that
 * once its fire time has passed its coin reward is granted and a milestone event is logged. Start
 * waits for GameClawz.s_game. process_log_on_time then schedules the third-day series, the log-on
 * alert at the saved hour (or 10:30) and the next-day series. process_local_notifications handles
 * any record that has come due. Each record lives under "notification_params_" plus its index plus
 * a suffix, with the count under its own key, and schedule_notification appends at that count.
 * Going to the background reprocesses the records, or cancels everything while notifications are
 * off. On quit, the current hour is saved as the log-on hour once a regen rate has been set.
 */
using UnityEngine;
using System;
#pragma warning disable 414 //turn off unused member warning cause it's wonky when it has a prefab that's added via the inspector

public partial class Notification : MonoBehaviour {
	/// <summary>
	/// One alert to schedule: the inspector fields of an event info, plus the event and parameter
	/// names passed in and the fire time.
	/// </summary>
	class NotificationInfo {
		public String alert_body;
		public String event_name;
		public String parameter_name;
		public String sent_value;
		public String success_value;
		public NotificationReward reward_given;
		public int reward_amount;
		public DateTime notification_time;
		
		public NotificationInfo(String new_event_name, String new_parameter_name,
								NotificationEventInfo notification_event_info, DateTime alert_time) {
			alert_body = notification_event_info.alert_body;
			event_name = new_event_name;
			parameter_name = new_parameter_name;
			sent_value = notification_event_info.sent_parameter;
			success_value = notification_event_info.success_parameter;
			reward_given = notification_event_info.notification_reward;
			reward_amount = notification_event_info.reward_amount;
			notification_time = alert_time;
		}
	}
	/// <summary>
	/// An alert as set in the inspector. reward_amount matters only when notification_reward is
	/// Coins, the only kind process_local_notifications pays out.
	/// </summary>
	[Serializable] class NotificationEventInfo {
		public String alert_body;
		public String sent_parameter;
		public String success_parameter;
		public NotificationReward notification_reward;
		public int reward_amount;
	}
	enum NotificationReward {
		None,
		Coins
	}

	private const string GAME_NAME = "Prize Claw";
	private const string PREF_NOTIFICATIONS_COUNT = "notifications_count";
	private const string PREF_NOTIFICATION_PARAMS = "notification_params_";
	private const string PARAM_EVENT_NAME = "event_name";
	private const string PARAM_PARAMETER_NAME = "parameter_name";
	private const string PARAM_SENT_VALUE = "sent_value";
	private const string PARAM_SUCCESS_VALUE = "success_value";
	/// <summary>
	/// The reward kind is stored under PARAM_REWARD_GIVEN.
	/// </summary>
	private const string PARAM_REWARD_AMOUNT = "reward_type";
	/// <summary>
	/// Holds the reward enum's name as text, which Enum.Parse turns back into the enum when the
	/// record is processed.
	/// </summary>
	private const string PARAM_REWARD_GIVEN = "reward_given";
	private const string PARAM_FIRE_DATE = "fire_date";
	/// <summary>
	/// These keys hold whole hours stored as floats, since OnApplicationQuit writes
	/// DateTime.Now.Hour.
	/// </summary>
	private const string WEEKDAY_LOG_ON_STRING = "weekday_logon_time";
	private const string SATURDAY_LOG_ON_STRING = "saturday_logon_time";
	private const string SUNDAY_LOG_ON_STRING = "sunday_logon_time";
	/// <summary>
	/// In set_next_day_event, a saved hour below 7 for today's day type pushes the next-day series
	/// one day later.
	/// </summary>
	private const int LOG_ON_MINIMUM_HOUR = 7;
	private const int LOG_ON_DEFAULT_HOUR = 10;
	private const int LOG_ON_DEFAULT_MINUTES = 30;

	[SerializeField] private NotificationEventInfo[] m_max_regen_event_info;
	[SerializeField] private NotificationEventInfo[] m_next_day_event_info;
	[SerializeField] private NotificationEventInfo[] m_third_day_event_info;

	/// <summary>
	/// Sized to NUMBER_OF_GAME_MODES on the first set_regen_rate call and indexed by scene.
	/// </summary>
	static private int[] s_consumable_regen_rate = null;

	/// <summary>
	/// Static and not persisted, so it starts true on every launch.
	/// </summary>
	static private bool s_notifications_on = true;
	static private bool s_ignore_pause = false;
	
	/// <summary>
	/// Turned on by set_regen_rate once an instance exists. Nothing here turns it off, and it gates
	/// the hour save on quit.
	/// </summary>
	private bool m_should_save_log_on_hour = false;

	static private Notification s_instance;

	public static void create_instance(Notification prefab) {
		// Only the first call instantiates. DontDestroyOnLoad keeps that object across scenes, so
		// later calls do nothing.
		if (s_instance == null) {
			GameObject notification_go = Instantiate(prefab.gameObject) as GameObject;
			s_instance = notification_go.GetComponent<Notification>();
			DontDestroyOnLoad(notification_go);
		}
	}
	
	/// <summary>
	/// Waits for the first machine scene's game, whose player receives the rewards.
	/// </summary>
	private System.Collections.IEnumerator Start() {
		while (GameClawz.s_game == null) {
			yield return null;
		}
		init();
	}
		
	private void init() {
		// Runs on s_instance. With create_instance, that is the object running Start.
		s_instance.process_log_on_time();
		s_instance.process_local_notifications();
	}
	
	private void process_log_on_time() {
		DateTime current_date_time = DateTime.Now;
		// Today at midnight. The saved or default hour is added below.
		DateTime new_notification_time = DateTime.Now.Date;
		
		// Example: on a Saturday with 8.0 saved, the alert is today at 08:00. With no key saved,
		// it is today at 10:30.
		switch (current_date_time.DayOfWeek) {
			case DayOfWeek.Saturday:
				if (PlayerPrefs.HasKey(SATURDAY_LOG_ON_STRING)) {
					float saturday_time = PlayerPrefs.GetFloat(SATURDAY_LOG_ON_STRING);
					new_notification_time = new_notification_time.AddHours(saturday_time);
				} else {
					new_notification_time = new_notification_time.AddHours(LOG_ON_DEFAULT_HOUR);
					new_notification_time = new_notification_time.AddMinutes(LOG_ON_DEFAULT_MINUTES);
				}
			break;
			case DayOfWeek.Sunday:
				if (PlayerPrefs.HasKey(SUNDAY_LOG_ON_STRING)) {
					float sunday_time = PlayerPrefs.GetFloat(SUNDAY_LOG_ON_STRING);
					new_notification_time = new_notification_time.AddHours(sunday_time);
				} else {
					new_notification_time = new_notification_time.AddHours(LOG_ON_DEFAULT_HOUR);
					new_notification_time = new_notification_time.AddMinutes(LOG_ON_DEFAULT_MINUTES);
				}
			break;
			default:
				if (PlayerPrefs.HasKey(WEEKDAY_LOG_ON_STRING)) {
					float weekday_time = PlayerPrefs.GetFloat(WEEKDAY_LOG_ON_STRING);
					new_notification_time = new_notification_time.AddHours(weekday_time);
				} else {
					new_notification_time = new_notification_time.AddHours(LOG_ON_DEFAULT_HOUR);
					new_notification_time = new_notification_time.AddMinutes(LOG_ON_DEFAULT_MINUTES);
				}
			break;
		}
			
		// A time already past today moves to tomorrow. For example, at 11:00 with the 10:30
		// default, the alert goes to tomorrow at 10:30.
		if (current_date_time > new_notification_time) {
			new_notification_time = new_notification_time.AddDays(1);
		}
			
		// The third-day series, then the log-on alert, then the next-day series are appended in
		// that order, so they take consecutive record indices.
		set_third_day_event();
			
		// Overwrites the alert body of the first max-regen entry. An empty inspector array makes
		// this index throw.
		m_max_regen_event_info[0].alert_body = GAME_NAME + ": A FREE claw is waiting for you!";
		NotificationInfo new_notification_info = new NotificationInfo("LogOn", "MaxRegenTime",
																		m_max_regen_event_info[0], new_notification_time);
		schedule_notification(new_notification_info);
		set_next_day_event();
	}

	private void process_local_notifications() {
		int notifications_count = Notification.s_instance.PlayerPrefsGetInt(PREF_NOTIFICATIONS_COUNT, 0);
		bool entry_waiting = false;
		
		for (int i = 0; i < notifications_count; ++i) {
			string notification_key = PREF_NOTIFICATION_PARAMS + i;
			
			string notification_params_string = Notification.s_instance.PlayerPrefsGetString(notification_key);
			// An empty list string means no record exists at this index, either because it was
			// already handled or because it was never written, so the index is skipped.
			if (notification_params_string.Length > 0) {
				// The list starts with an empty suffix, so the deletes below also remove the list
				// key itself.
				string[] param_suffixes = notification_params_string.Split(char.Parse(","));
				// Parses the text written by DateTime.ToString in schedule_notification. Both use
				// the current culture.
				DateTime fire_date = Convert.ToDateTime(
					Notification.s_instance.PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i + PARAM_FIRE_DATE));
				
				// A record that has come due is paid, logged and deleted. A pending one stays and
				// marks entry_waiting.
				if (DateTime.Now > fire_date) {
					NotificationReward reward_given = (NotificationReward)Enum.Parse(typeof(NotificationReward),
																				Notification.s_instance.PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i + PARAM_REWARD_GIVEN));
					if (reward_given == NotificationReward.Coins) {
						GameClawz.s_game.m_player.add_currency(Notification.s_instance.PlayerPrefsGetInt(PREF_NOTIFICATION_PARAMS + i + PARAM_REWARD_AMOUNT, 0), true);
					}
					GameClawz.s_game.m_report_mgr.log_milestone_event(Notification.s_instance.PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i + PARAM_EVENT_NAME),
																		Notification.s_instance.PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i + PARAM_PARAMETER_NAME),
																		Notification.s_instance.PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i + PARAM_SENT_VALUE),
																		Notification.s_instance.PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i + PARAM_SUCCESS_VALUE));
					
					// Deletes the seven value keys and the list key of this record.
					foreach (string prefs_key in param_suffixes) {
						Notification.s_instance.PlayerPrefsDeleteKey(PREF_NOTIFICATION_PARAMS + i + prefs_key);
					}
				} else {
					entry_waiting = true;
				}
			}
		}
		// The count is kept while an entry waits, so new alerts are appended after it; once none
		// waits, the next scheduled alert starts again at index 0.
		if (!entry_waiting) {
			Notification.s_instance.PlayerPrefsDeleteKey(PREF_NOTIFICATIONS_COUNT);
		}
	}
	
	private void clear_local_notifications() {
		// Cancels every scheduled OS alert, then deletes every record and the count.
		CPNotifications.CancelAllLocalNotifications();
		int notifications_count = PlayerPrefsGetInt(PREF_NOTIFICATIONS_COUNT, 0);
		for (int i = 0; i < notifications_count; ++i) {
			// A missing list splits to a single empty suffix, so only the absent list key is
			// deleted.
			foreach (string prefs_key in PlayerPrefsGetString(PREF_NOTIFICATION_PARAMS + i).Split(char.Parse(","))) {
				PlayerPrefsDeleteKey(PREF_NOTIFICATION_PARAMS + i + prefs_key);
			}
		}
		PlayerPrefsDeleteKey(PREF_NOTIFICATIONS_COUNT);
	}
	
	private int PlayerPrefsGetInt(string key, int default_value) {
		return PlayerPrefs.GetInt(key, default_value);
	}
	
	/// <summary>
	/// A missing key reads as an empty string, which process_local_notifications treats as no
	/// record.
	/// </summary>
	private string PlayerPrefsGetString(string key) {
		return PlayerPrefs.GetString(key, "");
	}
	
	private void PlayerPrefsSetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
	
	private void PlayerPrefsSetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}
	
	private void PlayerPrefsDeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);
	}
	
	/// <summary>
	/// scene must be below NUMBER_OF_GAME_MODES, or the store throws.
	/// </summary>
	public static void set_regen_rate(int rate, int scene) {
		if (s_consumable_regen_rate == null) {
			s_consumable_regen_rate = new int[GameClawz.NUMBER_OF_GAME_MODES];
		} 
		
		s_consumable_regen_rate[scene] = rate;
		// Only ever sets the flag; it is never cleared here.
		if (s_instance != null && s_instance.m_should_save_log_on_hour == false) {
			s_instance.m_should_save_log_on_hour = true;
		}
	}
	
	/// <summary>
	/// Flips the static flag. The choice is not saved, and it takes effect at the next schedule or
	/// pause.
	/// </summary>
	public static void toggle_notifications() {
		if (s_notifications_on == true) {
			s_notifications_on = false;
		} else {
			s_notifications_on = true;
		}
	}
	
	public static void set_ignore_pause(bool ignore) {
		s_ignore_pause = ignore;
	}
	
	/// <summary>
	/// Runs only when the app goes into the background, not when it comes back, and not while
	/// set_ignore_pause(true) holds.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		if (paused == true && !s_ignore_pause) {
			if (s_notifications_on) {
				// Rewards go to a machine scene's game: until one has started, entries wait
				if (GameClawz.s_game != null) {
					process_local_notifications();
				}
			} else {
				// With notifications off, pausing cancels the scheduled alerts and wipes the
				// stored records.
				clear_local_notifications();
			}
		}
	}
	
	private void set_next_day_event() {
		// Starts from the current moment, not from the log-on hour. Example: on a Sunday with 5
		// saved, the series starts tomorrow at the current clock time.
		DateTime current_date_time = DateTime.Now;
		switch (current_date_time.DayOfWeek) {
			case DayOfWeek.Saturday:
				if (PlayerPrefs.HasKey(SATURDAY_LOG_ON_STRING)) {
					float log_on_time = PlayerPrefs.GetFloat(SATURDAY_LOG_ON_STRING);
					if (log_on_time < LOG_ON_MINIMUM_HOUR) {
						current_date_time = current_date_time.AddDays(1);
					}
				}
			break;
			case DayOfWeek.Sunday:
				if (PlayerPrefs.HasKey(SUNDAY_LOG_ON_STRING)) {
					float log_on_time = PlayerPrefs.GetFloat(SUNDAY_LOG_ON_STRING);
					if (log_on_time < LOG_ON_MINIMUM_HOUR) {
						current_date_time = current_date_time.AddDays(1);
					}
				}
			break;
			default:
				if (PlayerPrefs.HasKey(WEEKDAY_LOG_ON_STRING)) {
					float log_on_time = PlayerPrefs.GetFloat(WEEKDAY_LOG_ON_STRING);
					if (log_on_time < LOG_ON_MINIMUM_HOUR) {
						current_date_time = current_date_time.AddDays(1);
					}
				}
			break;
		}
		
		// Each entry fires one day after the previous one.
		foreach (NotificationEventInfo notification_event_info in m_next_day_event_info) {
			NotificationInfo new_notification_info = new NotificationInfo("Test_Notification", "Test_Parameter", notification_event_info, current_date_time);
			schedule_notification(new_notification_info);
			current_date_time = current_date_time.AddDays(1);
		}
	}

	private void set_third_day_event() {
		DateTime current_date_time = DateTime.Now;
		// The third-day series starts three days from now at the current time, with entries one
		// day apart.
		current_date_time = current_date_time.AddDays(3);
		foreach (NotificationEventInfo notification_event_info in m_third_day_event_info) {
			NotificationInfo new_notification_info = new NotificationInfo("Test_Notification", "Test_Parameter", notification_event_info, current_date_time);
			schedule_notification(new_notification_info);
			current_date_time = current_date_time.AddDays(1);
		}
	}

	private void schedule_notification(NotificationInfo notification_info) {
		// While notifications are off, nothing is scheduled and nothing is recorded.
		if (s_notifications_on) {
			TimeSpan difference_between_dates = notification_info.notification_time.Subtract(DateTime.Now);
			ILocalNotification notification = new ILocalNotification();
			// Seconds until the fire time, offset by Time.time. Example: an alert 3600 s ahead at
			// Time.time 12 gets fireDate 3612.
			notification.fireDate = difference_between_dates.TotalSeconds + Time.time;
			notification.alertBody = notification_info.alert_body;
			CPNotifications.ScheduleLocalNotification(notification);
			
			// The new record takes the index equal to the current count.
			int notifications_count = PlayerPrefsGetInt(PREF_NOTIFICATIONS_COUNT, 0);
			
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_EVENT_NAME, notification_info.event_name);
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_PARAMETER_NAME, notification_info.parameter_name);
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_SENT_VALUE, notification_info.sent_value);
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_SUCCESS_VALUE, notification_info.success_value);
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_REWARD_GIVEN, notification_info.reward_given.ToString());
			PlayerPrefsSetInt(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_REWARD_AMOUNT, notification_info.reward_amount);
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count + PARAM_FIRE_DATE, notification_info.notification_time.ToString());
			// The key suffixes to delete once handled; the leading empty one is this list's own key.
			PlayerPrefsSetString(PREF_NOTIFICATION_PARAMS + notifications_count, String.Join(",", "", PARAM_EVENT_NAME, PARAM_PARAMETER_NAME,
								PARAM_SENT_VALUE, PARAM_SUCCESS_VALUE, PARAM_REWARD_GIVEN, PARAM_REWARD_AMOUNT, PARAM_FIRE_DATE));
			
			// The count rises only after all keys are written, so it always equals the number of
			// indices in use.
			notifications_count++;
			
			PlayerPrefsSetInt(PREF_NOTIFICATIONS_COUNT, notifications_count);
		}
	}
	
	private void OnApplicationQuit() {
		if (m_should_save_log_on_hour == true) {
			// The same hour is saved for all three day types, whatever day it is.
			PlayerPrefs.SetFloat(WEEKDAY_LOG_ON_STRING, DateTime.Now.Hour);
			PlayerPrefs.SetFloat(SATURDAY_LOG_ON_STRING, DateTime.Now.Hour);
			PlayerPrefs.SetFloat(SUNDAY_LOG_ON_STRING, DateTime.Now.Hour);
		}
	}
}
