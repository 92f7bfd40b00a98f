/*
 * Holds the player's name and penalty count in a lazily created singleton. The first access to
 * Instance reads both values from PlayerPrefs, with defaults of UNKN and 5. Each setter writes the
 * new value to PlayerPrefs as well as to memory.
 */
using UnityEngine;

namespace Valrito.ToachMove
{
    public class PlayerData
    {
        private static PlayerData m_instance;
        private bool m_playerSex;
        private string m_playerName;
        private int m_numPenalties;

        public static PlayerData Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new PlayerData();
                return m_instance;
            }
        }

        private PlayerData()
        {
            // Recuperare, all'avvio, lo stato iniziale del giocatore salvato in un supporto persistente
            m_playerName = PlayerPrefs.GetString("PlayerName", "UNKN");
            m_numPenalties = PlayerPrefs.GetInt("NumPenalties", 5);
        }

        public string PlayerName
        {
            get { return m_playerName; }
            set { PlayerPrefs.SetString("PlayerName", value); m_playerName = value; }
        }

        public int NumPenalties
        {
            get { return m_numPenalties; }
            set { PlayerPrefs.SetInt("NumPenalties", value); m_numPenalties = value; }
        }
    }
}
