/*
 * Samples the frame rate about once per second. Once it has more than _testSec samples, it
 * averages them, stores a fog flag in PlayerPrefs if the average is under 25, and then removes
 * itself.
 */
using LuaFramework;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CheckFps的核心算法：
/// FPS = N总 / T总，T总：游戏运行的总时间；N总：游戏运行的总帧数。
/// 运行游戏_testSec秒以后，得到运行的总时间和总帧数；除以_testSec，就是每秒的帧数。
/// </summary>
public class CheckFps : MonoBehaviour
{
	private float m_lastInterval; 
	private int m_frames = 0; 
	private int m_fps; 
	private float m_updateInterval = 1.0f; 

	private int _testSec = 30;		// 运行游戏_testSec秒之后，就得出这个游戏的fps
	List<int> m_listFps = new List<int>();

	void Start ()
	{
		m_fps = 0; 
		m_lastInterval = Time.realtimeSinceStartup; 
		m_frames = 0;
	} 

	void Update () 
	{ 
		m_frames++; 
		float timeNow = Time.realtimeSinceStartup; 
		if (timeNow > m_lastInterval + m_updateInterval)
		{ 
			// Frames divided by elapsed seconds, floored: 75 frames in 1.5 seconds gives 50.
			m_fps = Mathf.FloorToInt(m_frames / (timeNow - m_lastInterval)); 
			m_lastInterval = Time.realtimeSinceStartup; 
			m_frames = 0; 

			// Get FPS ONE TIME per second.
			m_listFps.Add(m_fps);

			// enough, show the result.
			if (m_listFps.Count > _testSec)
			{
				changeGameQuality();
				Destroy(this);
			}
		}
	}

	void changeGameQuality()
	{
		int totalFps = 0;
		foreach(int fps in m_listFps)
		{
			totalFps += fps;
		}

		// Integer division: a total of 720 over 30 gives 24, which sets the flag.
		if (totalFps / _testSec < 25)
		{
			PlayerPrefs.SetInt("bShowFog", 1);
		}
	}
}
