/*
 * Keeps a three-place high-score table in PlayerPrefs, ordered from best down, with -1 marking an
 * empty place. Awake loads it, NewGameScore inserts a finished game's score and saves, and
 * OnDestroy saves again.
 */
using System;
using UnityEngine;

public class HiScoresManager : MonoBehaviour
{
    public bool ClearOnStartup;

    public DateTime[] HiScoresDates { get; private set; }
    public int[] HiScoresScores { get; private set; }
    public string[] HiScoresNames { get; private set; }

    // Use this for initialization
    void Awake()
    {
        if (ClearOnStartup)
        {
            // Wipes every PlayerPrefs key, not only the score keys.
            PlayerPrefs.DeleteAll();
            HiScoresDates = new DateTime[3];
            HiScoresScores = new int[] { -1, -1, -1 };
            HiScoresNames = new string[3];
        }
        else
        {
            HiScoresDates = new DateTime[3];
            HiScoresScores = new int[] { -1, -1, -1 };
            HiScoresNames = new string[3];
            for (int i = 0; i < 3; i++)
            {
                // Dates are stored as the string form of DateTime.ToBinary; a missing key falls
                // back to DateTime(0).
                Int64 roundTrip = Convert.ToInt64(PlayerPrefs.GetString("HiScoreDate_" + i, new DateTime(0).ToBinary().ToString()));
                HiScoresDates[i] = DateTime.FromBinary(roundTrip);
                HiScoresScores[i] = PlayerPrefs.GetInt("HiScoreScores_" + i, -1);
                HiScoresNames[i] = PlayerPrefs.GetString("HiScoreNames_" + i, "UNKN");
            }
        }
    }

    public void Reset()
    {
        HiScoresDates = new DateTime[3];
        HiScoresScores = new int[] { -1, -1, -1 };
        HiScoresNames = new string[3];

        // Keys are deleted only if the first score key exists.
        if (PlayerPrefs.HasKey("HiScoreScores_0"))
        {
            for (int i = 0; i < 3; i++)
            {
                PlayerPrefs.DeleteKey("HiScoreDate_" + i);
                PlayerPrefs.DeleteKey("HiScoreScores_" + i);
                PlayerPrefs.DeleteKey("HiScoreNames_" + i);
            }
        }           
    }

    public int NewGameScore(int score)
    {
        int i = 0;
        for (i = 0; i < 3; i++)
        {
            // The comparison is strict, so a tie ranks below the existing score.
            if (HiScoresScores[i] < score)
                break;
        }

        if (i < 3)
        {
            // Shifts the places from i downward by one and drops the last place; with [50, 30, 20]
            // and a new 40, i = 1 and the result is [50, 40, 30].
            for (int j = 1; j >= i; j--)
            {
                HiScoresScores[j + 1] = HiScoresScores[j];
                HiScoresDates[j + 1] = HiScoresDates[j];
                HiScoresNames[j + 1] = HiScoresNames[j];
            }

            HiScoresDates[i] = DateTime.Now;
            HiScoresScores[i] = score;
            HiScoresNames[i] = Valrito.ToachMove.PlayerData.Instance.PlayerName;

            SaveScores();
        }

        // 3 means the score did not place and nothing was saved.
        return i;
    }

    void OnDestroy()
    {
        SaveScores();
    }

    private void SaveScores()
    {
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetString("HiScoreDate_" + i, HiScoresDates[i].ToBinary().ToString());
            PlayerPrefs.SetInt("HiScoreScores_" + i, HiScoresScores[i]);
            PlayerPrefs.SetString("HiScoreNames_" + i, HiScoresNames[i]);
        }
    }
}
