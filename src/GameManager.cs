/*
 * Drives a match. It reads the penalty count from PlayerData and keeps BallGenerator idle until
 * StartGame. It then adds up each ball's best score as the generator reports finished penalties,
 * and after the last penalty it ranks the total in the high-score table. It also lines the player
 * up with the penalty spot when VR first becomes ready.
 */
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(HiScoresManager))]
public class GameManager : MonoBehaviour
{
    public BallGenerator PenaltiesBallGenerator;
    public ScoreboardManager Scoreboard;

    public int NumOfPenalties = 10;

    public IroomPlayerController m_playerController;

    private bool m_wasVrReady;
    private int m_currentScore;
    /// <summary>
    /// Best score reached by the ball in play. TryAssignScore only raises it, and PenaltyFinished
    /// adds it to the total and clears it.
    /// </summary>
    private int m_currentBallScore;

    // Use this for initialization
    void Start()
    {
        NumOfPenalties = Valrito.ToachMove.PlayerData.Instance.NumPenalties;
        // -1 keeps the generator from spawning before a match starts.
        PenaltiesBallGenerator.NumOfPenalties = -1;
        Scoreboard.SetHighScores(GetComponent<HiScoresManager>().HiScoresDates,
                                 GetComponent<HiScoresManager>().HiScoresNames,
                                 GetComponent<HiScoresManager>().HiScoresScores);
    }

    public void StartGame()
    {
        NewMatch();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_playerController != null)
        {
            if (!m_wasVrReady && m_playerController.IsVrReady)
            {
                // Runs only on the rising edge of IsVrReady. It shifts the controller by the
                // vector from its feet midpoint to a point 0.422 back along z and 0.205 up from
                // the penalty spot.
                m_playerController.transform.position += PenaltiesBallGenerator.PenaltyPosition -
                    (m_playerController.MainAvatar.GetJointTransform(ValriTo.BeldaRix.TrackingService.DataClient.Model.TrackingServiceBodyJointTypes.LeftFoot).position +
                    m_playerController.MainAvatar.GetJointTransform(ValriTo.BeldaRix.TrackingService.DataClient.Model.TrackingServiceBodyJointTypes.RightFoot).position) / 2 -
                        0.422f * Vector3.forward + 0.205f * Vector3.up;
            }
            m_wasVrReady = m_playerController.IsVrReady;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    private void NewMatch()
    {
        m_currentScore = 0;
        m_currentBallScore = 0;

        PenaltiesBallGenerator.NumOfPenalties = NumOfPenalties;
        Scoreboard.SetInGameMode();
        Scoreboard.SetScoreString(0);
        Scoreboard.SetPenaltiesNumString(1);
        Scoreboard.SetHighScores(GetComponent<HiScoresManager>().HiScoresDates, 
                                 GetComponent<HiScoresManager>().HiScoresNames, 
                                 GetComponent<HiScoresManager>().HiScoresScores);
    }
    private void ResetBallAndPlayer()
    {

        FindObjectOfType<CharacterController>().transform.position = new Vector3(0,0,0);
        PenaltiesBallGenerator.ResetBall();
    }

    public void TryAssignScore(int score)
    {
        if (m_currentBallScore < score)
            m_currentBallScore = score;
    }

    internal void PenaltyFinished()
    {
        m_currentScore += m_currentBallScore;
        m_currentBallScore = 0;
        Scoreboard.SetScoreString(m_currentScore);
        // Shows the number of the next penalty; for example, with 5 in total and 4 left it shows
        // 2.
        Scoreboard.SetPenaltiesNumString(NumOfPenalties - PenaltiesBallGenerator.NumOfPenalties + 1);
        if (PenaltiesBallGenerator.NumOfPenalties == 0)
        {
            Scoreboard.SetGameOverMode();
            // Returns the rank 0 to 2, or 3 when the score did not place; the scoreboard receives
            // it together with the refreshed table.
            int idx = GetComponent<HiScoresManager>().NewGameScore(m_currentScore);
            Scoreboard.SetHighScores(GetComponent<HiScoresManager>().HiScoresDates, 
                                     GetComponent<HiScoresManager>().HiScoresNames, 
                                     GetComponent<HiScoresManager>().HiScoresScores, idx);
            GetComponent<AudioSource>().Play();
            FindObjectOfType<GameMenu>().Reset();
        }
    }
    public void ClearScoreBoardErrorString()
    {
        // Uses the same numbering as PenaltyFinished. It is called just before GenerateBall, so
        // with 5 in total and 5 left it shows 1.
        Scoreboard.ClearErrorString(m_currentScore, NumOfPenalties - PenaltiesBallGenerator.NumOfPenalties + 1);
    }
}
