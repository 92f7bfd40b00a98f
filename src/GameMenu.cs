/*
 * Builds a menu from physics balls placed under this object, whose starting poses are recorded in
 * Awake and restored by Reset, which Start calls. Button handlers launch balls upward and switch
 * child objects by index: children 0, 1 and 3 carry BoxColliders, child 2 is a panel, and child 4
 * holds the countdown text. Re-init counts down 20 seconds and then reloads the active scene.
 * Text-box handlers write into PlayerData and GameManager.
 */
using System.Collections;
using Valrito.ToachMove;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{
    /// <summary>
    /// Parallel to m_balls: index i holds the world pose that ball i had in Awake.
    /// </summary>
    private Vector3[] m_originalBallPosition;
    private Quaternion[] m_originalBallOrientation;
    private Rigidbody[] m_balls;

    void Awake()
    {
        // Collects every Rigidbody under this object, itself included, in hierarchy order;
        // OnOptionsButton and OnReInitButton pick balls 1 and 2 by that order.
        m_balls = gameObject.GetComponentsInChildren<Rigidbody>();
        m_originalBallPosition = new Vector3[m_balls.Length];
        m_originalBallOrientation = new Quaternion[m_balls.Length];

        for (int i = 0; i < m_balls.Length; ++i)
        {
            m_originalBallPosition[i] = m_balls[i].transform.position;
            m_originalBallOrientation[i] = m_balls[i].transform.rotation;
        }
    }

    void Start()
    {
       Reset();
    }

    public void OnMenuBallActivated(GazeInteractibleElement menuBall)
    {
        SkyRocketballAndDisable(menuBall.GetComponent<Rigidbody>());
    }

    private void SkyRocketballAndDisable(Rigidbody menuBall)
    {
        // The impulse pushes the ball 13 units up and 8 along world z at once; the ball's parent
        // must carry a BoxCollider, which is then switched off.
        menuBall.gameObject.GetComponentInChildren<Rigidbody>().AddForce(new Vector3(0f, 13f, 8f), ForceMode.Impulse);

        menuBall.transform.parent.GetComponent<BoxCollider>().enabled = false;
    }

    public void OnStartButton()
    {
        foreach (Rigidbody ball in m_balls)
        {
            SkyRocketballAndDisable(ball);
        }

        // Child 2 is the panel that OnOptionsButton shows, so it is hidden before the game starts.
        transform.GetChild(2).gameObject.SetActive(false);

        FindObjectOfType<GameManager>().StartGame();
    }

    public void OnOptionsButton()
    {
        SkyRocketballAndDisable(m_balls[1]);

        transform.GetChild(2).gameObject.SetActive(true);
    }

    public void OnReInitButton()
    {
        SkyRocketballAndDisable(m_balls[2]);

        // These colliders are not turned back on, because the scene reloads at the end of
        // RestartGame.
        transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = false;

        StartCoroutine(RestartGame());
    }

    public void Reset()
    {
        StartCoroutine(ResetCoroutine());
    }

    IEnumerator ResetCoroutine()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(4).gameObject.SetActive(false);

        // The colliders stay off through the 2-second wait below and only come back on after it.
        transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = false;

        for (int b = 0; b < m_balls.Length; ++b)
        {
            // Velocities are cleared first, so a ball keeps no motion after being moved back.
            m_balls[b].velocity = Vector3.zero;
            m_balls[b].angularVelocity = Vector3.zero;
            m_balls[b].transform.position = m_originalBallPosition[b];
            m_balls[b].transform.rotation = m_originalBallOrientation[b];
        }

        yield return new WaitForSeconds(2f);

        transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
        transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = true;
        transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    IEnumerator RestartGame()
    {
        transform.GetChild(2).gameObject.SetActive(false);

        TextMesh timeRemainingString = transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<TextMesh>();

        yield return new WaitForSeconds(0.5f);

        transform.GetChild(4).gameObject.SetActive(true);

        // i runs from 0 to 19, so the text shows 20 down to 01, one second each; with the 0.5 s
        // wait above, the reload comes about 20.5 s after the button.
        for (int i = 0; i < 20; ++i)
        {
            timeRemainingString.text = string.Format("Re-initializing game in {0:00}s...", 20 - i);

            yield return new WaitForSeconds(1f);
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnUserNameChanged(GazeInteractibleInputElement sender)
    {
       PlayerData.Instance.PlayerName = (sender as GazeTextBox).Text;
    }

    public void OnNumPenaltiesChanged(GazeInteractibleInputElement sender)
    {
        int numPenalties = 0;
        // For text that is not an integer, such as "abc", TryParse sets numPenalties to 0, and
        // that 0 is stored in both places.
        int.TryParse((sender as GazeTextBox).Text, out numPenalties);
        PlayerData.Instance.NumPenalties = numPenalties;

        FindObjectOfType<GameManager>().NumOfPenalties = PlayerData.Instance.NumPenalties;
    }

    public void OnClearScoresButtonClicked()
    {
        FindObjectOfType<HiScoresManager>().Reset();
        // Reset runs first, so the scoreboard receives the HiScoresManager lists as they stand
        // after clearing.
        FindObjectOfType<ScoreboardManager>().SetHighScores(FindObjectOfType<HiScoresManager>().HiScoresDates, FindObjectOfType<HiScoresManager>().HiScoresNames, FindObjectOfType<HiScoresManager>().HiScoresScores);
    }
}
