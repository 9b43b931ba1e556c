/*
 * Refills roulette tickets on a timer. When the ticket count changes to zero or below, the
 * ClockManager on the same object restarts for hours and a local notification is scheduled. When
 * the wait ends, one ticket is added and the notification is cancelled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteTimeReward : MonoBehaviour {
    ClockManager clock;
    public Text timeLabelInButton, timeLabel;
    public GameObject label;
    public int hours = 6;

    void Awake () {
        clock = GetComponent<ClockManager>();
    }

    void OnEnable () {
        clock.OnFinishWait += GetReward;
        GuiManager.OnChangeTickets += CheckCanInit;
    }

    void OnDisable () {
        clock.OnFinishWait -= GetReward;
        GuiManager.OnChangeTickets -= CheckCanInit;
    }

    void CheckCanInit () {
        if (GuiManager.tickets <= 0) {
            InitClock();
        }
    }

    void InitClock () {
        clock.SetTotalTime(hours, 0, 0);
        clock.RestartTime();
        // The notification fires two seconds after the timer ends; for example, 6 hours gives
        // 21602 seconds.
        NotificationsManager.CreateNotification("n_roulette", SentencesReader.instance.Translation(69), SentencesReader.instance.Translation(70), hours * 3600 + 2);
    }

    void GetReward () {
        GuiManager.tickets++;
        NotificationsManager.CancelNotification("n_roulette");
    }

    void Update () {
        // Countdown labels show only while time remains and no ticket is left.
        label.SetActive(clock.timeLeft >= System.TimeSpan.Zero && GuiManager.tickets <= 0);
        timeLabelInButton.gameObject.SetActive(clock.timeLeft >= System.TimeSpan.Zero && GuiManager.tickets <= 0);
        if (label.gameObject.activeSelf) {
            timeLabel.text = clock.GetCurrentTime(false);
            timeLabelInButton.text = clock.GetCurrentTime(false);
        }
    }
}
