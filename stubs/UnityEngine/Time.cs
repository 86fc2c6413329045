// Stand-in for Unity's Time: advanced by EngineLoop.Step, one call a frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static float m_time, m_deltaTime, m_unscaledDeltaTime, m_realtime, m_levelLoadTime, m_fixedTime;
		internal static int m_frameCount;
		internal static bool inFixed;
		static float m_timeScale = 1f;

		/// <summary>
		/// Unity returns fixedTime here when called from FixedUpdate, but this stub always returns
		/// the frame time, even while inFixed is set.
		/// </summary>
		public static float time { get { return m_time; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : m_deltaTime; } }
		public static float unscaledDeltaTime { get { return m_unscaledDeltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get { return m_realtime; } }
		public static float timeSinceLevelLoad { get { return m_time - m_levelLoadTime; } }
		public static int frameCount { get { return m_frameCount; } }
		public static float timeScale { get { return m_timeScale; } set { m_timeScale = value < 0f ? 0f : value; } }

		internal static void Advance(float dt)
		{
			m_frameCount++;
			m_unscaledDeltaTime = dt;
			m_realtime += dt;
			m_deltaTime = dt * m_timeScale;
			m_time += m_deltaTime;
		}

		internal static void Reset()
		{
			m_time = m_deltaTime = m_unscaledDeltaTime = m_realtime = m_levelLoadTime = m_fixedTime = 0f;
			m_frameCount = 0;
			m_timeScale = 1f;
			fixedDeltaTime = 0.02f;
			inFixed = false;
		}
	}
}
