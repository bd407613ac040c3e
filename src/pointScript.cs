/*
 * Tracks the player's trigger contacts during a level. Checkpoint triggers are hidden and advance
 * a shared static counter. The final-position trigger shows the completion screen. Finish, JHAZ
 * and hurdle triggers start a failure path: a dialogue opens and a UI bar fills over time in
 * Update, and once the bar is full while over is set, the game-over screen appears. The static
 * flags over, checkOver and timeLimit are shared by every instance and reset in OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;

public class pointScript : MonoBehaviour
{
    AudioSource checkpointSound, winSound, loseSound;
    private int nextPoint = 0;
    public static bool over;
    private LevelsHandlerScript lv;
    private GamePlayScript gm;

    public GameObject StuntFailedDialouge;
    public Image videoBar;
    public static bool timeLimit;
    public GameObject VideoBTN;



    public static bool checkOver;

    /// <summary>
    /// The sound objects are looked up by their exact scene names, so they must exist when this
    /// runs. Static flags are not reset by a scene load, so they are cleared here.
    /// </summary>
    private void OnEnable()
    {
        lv = FindObjectOfType<LevelsHandlerScript>();
        gm = FindObjectOfType<GamePlayScript>();
        checkpointSound = GameObject.Find("checkPointSoundEffect").GetComponent<AudioSource>();
        winSound = GameObject.Find("winerSoundEffect").GetComponent<AudioSource>();
        loseSound = GameObject.Find("LoseAudioEffect").GetComponent<AudioSource>();
        nextPoint = 0;
        over = false;
        checkOver = false;
        timeLimit = false;
    }

    private void Update()
    {
        if (Advertisement.IsReady())
        {
            VideoBTN.SetActive(true);
        }

        if (timeLimit)
        {
            // At 0.1 per second the bar goes from 0 to 1 in about ten seconds. Image.fillAmount is
            // clamped to 0..1, so it stops at exactly 1, which the equality check below relies on.
            videoBar.fillAmount += 0.1f * Time.deltaTime;
        }


        if (videoBar.fillAmount == 1 && over)
        {
            // GameOverCall checks over itself, so it has to run before over is cleared.
            GameOverCall();
            StuntFailedDialouge.SetActive(false);

            over = false;
            // checkOver stays true so later triggers cannot reopen the win or failure paths after
            // the game ends.
            checkOver = true;
        }
    }

    public void FillTimeAgain()
    {

        // While timeLimit stays set, the ten-second fill starts again from empty.
        videoBar.fillAmount = 0;
    }

    void Reset_horseAnim()
    {

        // Runs two seconds after a win to release the "Fire3" state that was set down at the win.
        FindObjectOfType<ButtonHandler>().SetUpState122("Fire3");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CheckPoint")
        {

            other.gameObject.SetActive(false);
            LevelsHandlerScript.point++;
            lv.EnableNextPoint();
            checkpointSound.Play();
        }

        // Any win or failure sets both flags, so only the first such trigger counts. Checkpoints
        // are handled above this guard and still count afterwards.
        if (!over && !checkOver)
        {
            Debug.Log("OVERRRRR" + over);
            if (other.gameObject.tag == "finalPos")
            {
                FindObjectOfType<GamePlayScript>().ShowGameComplete();
                over = true;
                checkOver = true;
                winSound.Play();
                other.gameObject.transform.GetChild(0).gameObject.SetActive(true);



                FindObjectOfType<ButtonHandler>().SetDownState122("Fire3");

                // Invoke finds the method by its name string, so renaming Reset_horseAnim would
                // stop this call from running.
                Invoke("Reset_horseAnim", 2);
            }


            if (other.gameObject.tag == "Finish")
            {

                GameOverFun();

            }

            if (other.gameObject.tag == "JHAZ")
            {
                GameOverFun();
            }

            if (other.gameObject.tag == "hurdle")
            {
                GameOverFun();
            }

        }

    }


    /// <summary>
    /// Sets "over" so the bar-full check in Update can end the game, and starts the countdown
    /// through timeLimit.
    /// </summary>
    void GameOverFun()
    {


        // Requires an object tagged "Player" that has an Animator.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Death", true);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("det", false);

        checkOver = true;
        over = true;
        timeLimit = true;
        loseSound.Play();

        ShowStuntDialouge();


        GamePlayScript.GameComplete = true;

        Debug.Log("Game OVer Fun");
    }


    public void ShowStuntDialouge()
    {
        StuntFailedDialouge.SetActive(true);
        print("Show failed Stunt");
    }



    void GameOverCall()
    {
        Debug.Log("Game OVER Called after barr fill");
        if (over)
        {

            FindObjectOfType<GamePlayScript>().ShowGameOver();
        }
    }

    private void OnCollisionEnter(Collision col)
    {
    }

}
