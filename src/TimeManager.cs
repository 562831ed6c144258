/*
 * Counts a minutes-and-seconds timer down each frame while isActive is set, shows it as MM:SS, and
 * calls GameManager.GameOver when it reaches zero. Start finds the managers and player by tag,
 * loads the inspector time through InitTime, then runs the Countdown coroutine, which holds the
 * timer and player input off during an audio countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour {
    public bool isActive;

    [Header("必要なコンポーネントを登録")]
    [SerializeField] private Text timerText;
    [SerializeField] private Text countdownText;

    [Header("時間の設定")]
    [SerializeField] private int   minutes;
    [SerializeField] private float seconds;

    [Header("カウントダウンの設定")]
    [SerializeField] private bool countdownEnabled;
    [SerializeField] private AudioClip[] countdownSe;
    [SerializeField] private float countdownWaitTime = 1.5f;
    [SerializeField] private string goText = "GO!!";

    private float currentTime;
    private float oldSeconds;
    private float totalTime;

    private GameManager gameManager;
    private SoundManager soundManager;
    private ElnobexCharacterController player;

    public float CurrentTime {
        get => currentTime;
        set {
            // Negative values clamp to 0, and a value above totalTime raises totalTime with it.
            currentTime = Mathf.Max(value, 0);

            if (currentTime > totalTime) {
                totalTime = currentTime;
            }

            // Integer division splits the value, e.g. 125.4 gives minutes 2 and seconds 5.4.
            minutes = (int)currentTime / 60;
            seconds = currentTime - minutes * 60;
        }
    }

    public float TotalTime     => totalTime;
    public float RemainingTime => totalTime - currentTime;

    private void Start() {
        gameManager   = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        soundManager  = GameObject.FindGameObjectWithTag("GameController").GetComponent<SoundManager>();
        player        = GameObject.FindGameObjectWithTag("Player").GetComponent<ElnobexCharacterController>();

        InitTime();
        StartCoroutine("Countdown");
    }

    private void Update() {
        Timer();
    }

    public void InitTime() {
        oldSeconds = 0f;
        totalTime  = minutes * 60 + seconds;
        currentTime = totalTime;

        UpdateTimeText();
    }

    private void Timer() {
        if (!isActive || currentTime <= 0) {
            return;
        }
        
        // minutes and seconds hold the running state, so the value is rebuilt from them each
        // frame, which carries over writes made through CurrentTime.
        currentTime = minutes * 60 + seconds;
        currentTime -= Time.deltaTime;

        minutes = (int)currentTime / 60;
        seconds = currentTime - minutes * 60;

        // Text is redrawn only when the whole second changes, e.g. seconds going from 5.02 to
        // 4.99.
        if ((int)seconds != (int)oldSeconds) {
            UpdateTimeText();
        }

        oldSeconds = seconds;

        if (currentTime <= 0) {
            isActive = false;
            gameManager.GameOver();
        }
    }

    private void UpdateTimeText() {
        timerText.text = minutes.ToString("D2") + ":" + ((int)seconds).ToString("D2");
    }

    private System.Collections.IEnumerator Countdown() {
        // With no countdown, isActive keeps its inspector value and play is not held back.
        if (!countdownEnabled || countdownSe.Length == 0) {
            yield break;
        }

        isActive = false;
        player.InputEnabled = false;

        yield return new WaitForSeconds(countdownWaitTime);
        countdownText.enabled = true;
        WaitForSeconds waitOneSec = new WaitForSeconds(1);

        // With three clips this shows "2", "1", then goText, playing clips 2, 1 and 0 in turn.
        for (int i = countdownSe.Length; i >= 1; i--) {
            if (i == 1) {
                countdownText.text = goText;
            } else {
                countdownText.text = (i - 1).ToString();
            }

            if (countdownSe[i - 1] != null) {
                soundManager.PlaySe(countdownSe[i - 1]);
            }

            yield return waitOneSec;
        }

        isActive = true;
        player.InputEnabled = true;

        // goText stays visible for one more second after the timer starts.
        yield return waitOneSec;
        countdownText.enabled = false;
    }
}
