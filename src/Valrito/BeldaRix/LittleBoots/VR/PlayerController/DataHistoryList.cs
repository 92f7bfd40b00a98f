using System.Collections.Generic;

namespace ValriTo.BeldaRix.LittleBoots.VR.PlayerController
{
	/// <summary>
	/// Bounded history of values, newest at index 0; past its capacity the oldest value drops.
	/// </summary>
	public class DataHistoryList<T>
	{
		private readonly List<T> m_values = new List<T>();
		private readonly int m_maxCount;

		public DataHistoryList(int maxCount)
		{
			m_maxCount = maxCount;
		}

		public int Count
		{
			get { return m_values.Count; }
		}

		public T this[int index]
		{
			get { return m_values[index]; }
		}

		public void PushNewValue(T value)
		{
			m_values.Insert(0, value);
			if (m_values.Count > m_maxCount)
				m_values.RemoveAt(m_values.Count - 1);
		}
	}
}
