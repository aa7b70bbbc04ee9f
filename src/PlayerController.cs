/*
 * Runs a code-checking round. Pressing Submit starts a repeating timer and shows a randomly picked
 * code from a fixed list, and the player judges it with three buttons. Each button handler calls
 * IsValid, which sets the shared validCode field, then adjusts the success, failure and point
 * counters and calls SetCountText, which refreshes the labels and draws the next code. Accept
 * rewards valid codes, while Reject and Destroy reward invalid ones, and Reject also removes ship1
 * after destroyTime seconds. The timer lowers time, and Update shows the count and the game-over
 * message once it reaches zero.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PlayerController : MonoBehaviour
{
    public Text incomingCode;
    public Text referenceCode;
    public Button acceptButton;
    public Button rejectButton;
    public Button destroyButton;
    public GameObject ship1;
    public int successCount;
    public Text victoryText;
    public int failureCount;
    public Text failureText;
    static long[] codeList = { 647657831, 1985130988, 734820195, 437289501, 647447752, 3274842901, 7346591053, 5382753910, 9104576385, 3463958429, 732940319, 2738564774 };
    static System.Random codeChoice = new System.Random();
    /// <summary>
    /// Picked once when the component is created, so the first code StartGame shows is already
    /// random; GenerateNewValue replaces it after each answer.
    /// </summary>
    int randomNumber = codeChoice.Next(0, codeList.Length);
    long chosenCode;
    public int points;
    public Text pointText;
    public float destroyTime = 3.0f;
    bool validCode;
    private System.Timers.Timer GameTimer;
    private int time = 30;
    public Text timeText;
    public Text gameOverText;

    // Start is called before the first frame update
    void Start()
    {
        successCount = 0;
        failureCount = 0;
        points = 0;

        incomingCode.text = "Welcome to \nSpace Gate!";
        referenceCode.text = "Confirm that the transmissions match the codes on this terminal to keep ne'er-do-wells from warping." +
            "\nPress Enter to continue.";



        
        Button acceptButtonListener = acceptButton.GetComponent<Button>();
        acceptButtonListener.onClick.AddListener(AcceptButtonProtocol);

        Button rejectButtonListener = rejectButton.GetComponent<Button>();
        rejectButtonListener.onClick.AddListener(RejectButtonProtocol);

        Button destroyButtonListener = destroyButton.GetComponent<Button>();
        destroyButtonListener.onClick.AddListener(DestroyButtonProtocol);

        // The interval is in milliseconds, so with time starting at 30 the countdown reaches zero
        // after 30 ticks, about 9 seconds of play.
        GameTimer = new System.Timers.Timer(300);
        GameTimer.Elapsed += new ElapsedEventHandler((object sender, ElapsedEventArgs e) =>
        {
            time -= 1;
            
        });
    }

    // Update is called once per frame
    void Update()
    {
        timeText.text = time.ToString();
        if (Input.GetButtonDown("Submit"))
        {
            StartGame();
            // Lists the same four values IsValid accepts, so the player can compare the incoming
            // code against them.
            referenceCode.text = "734820195    437289501\n0647657831    1985130988";

        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (time <= 0)
        {
            gameOverText.text = "Game Over\nPress Space for Credits";
        }
    }

    private void StartGame()
    {
        GameTimer.Start();
        long startCode = codeList[randomNumber];
        incomingCode.text = startCode.ToString();
        chosenCode = startCode;
    }

    private void ContinueGame()
    {
        long newCodeChoice = codeList[randomNumber];
        incomingCode.text = newCodeChoice.ToString();
        chosenCode = newCodeChoice;
    }
    
    private bool IsValid()
    {
        // Only these four of the twelve listed codes count as valid, and the other eight are meant
        // to be rejected or destroyed.
        if (chosenCode == 734820195 || chosenCode == 437289501 || chosenCode == 647657831 || chosenCode == 1985130988)
        {
            validCode = true;
        } else
        {
            validCode = false;
        }
        return validCode;
    }

    private void AcceptButtonProtocol()
    {
        // Called for its side effect on validCode, which the branch below reads.
        IsValid();
        if (validCode)
        {
            successCount++;
            // A right answer scores +100 and a wrong one -50, so two right answers and one wrong
            // give 150.
            points += 100;
        } else
        {
            failureCount++;
            points -= 50;
        }
        SetCountText();
        
    }

    private void RejectButtonProtocol()
    {
        IsValid();
        if (!validCode)
        {
            successCount++;
            points += 100;
        } else
        {
            failureCount++;
            points -= 50;
        }
        SetCountText();
        DestroyShip();
    }

    private void DestroyButtonProtocol()
    {
        IsValid();
        if (!validCode)
        {
            successCount++;
            points += 100;
        } else
        {
            failureCount++;
            points -= 50;
        }
        SetCountText();
    }

    private void GenerateNewValue()
    {
        randomNumber = codeChoice.Next(0, codeList.Length);
        ContinueGame();
    }

    private void SetCountText()
    {
        victoryText.text = "Current Successes: " + successCount.ToString();
        failureText.text = "Current Failures: " + failureCount.ToString();
        pointText.text = "Points " + points.ToString();
        // Labels are updated before the next code is drawn, so every button press moves on to a
        // new code.
        GenerateNewValue();
    }

    private void DestroyShip()
    {
        // The second argument delays the removal by destroyTime seconds, 3 by default.
        Destroy(ship1, destroyTime);
    }

}
