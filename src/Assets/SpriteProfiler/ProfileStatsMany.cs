/*
 * Shows an on-screen stats overlay, currently a frame rate and the sprite count read from
 * SpriteCreatorMany. Each OnGUI call first samples garbage-collector memory figures in
 * profileStats and then decides whether drawStats rebuilds the text. During play the text is
 * rebuilt only once the accumulated frame time reaches a second; outside play mode it is rebuilt
 * on every call when m_IsShowEditor is set. The box is sized from the line count of whatever text
 * was last built.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

[ExecuteInEditMode]
public class ProfileStatsMany : MonoBehaviour
{
    public const int SIZE_KB = 1024;
    public const int SIZE_MB = 1048576;

    public bool m_IsShowSubMemory;
    public bool m_IsShowGC;
    public bool m_IsShowEditor;
    public bool m_IsShow = true;

    public float m_FontSizeBase = 50;
    private long m_UsedMemSize = 0;
    private long m_MaxUsedMemSize = 0;
    private long m_CollectMemSize = 0;
    private float m_LastCollectTime = 0;
    private float m_LastCollectNum = 0;
    private float m_CollectDeltaTime = 0;
    private float m_LastCollectDeltaTime = 0;
    private long m_AllocRate = 0;
    private long m_LastAllocMemSize = 0;
    private float m_LastAllocSet = -9999;

    private GUIStyle m_style = new GUIStyle();
    public GUIStyleState m_styleState = new GUIStyleState();

    private float timeCount = 0;

    private StringBuilder text = new StringBuilder();

    private void Start()
    {
        // Turning off GUI layout skips Unity's layout pass, which this OnGUI does not need because
        // it only draws at fixed rectangles.
        useGUILayout = false;
        m_style.fontSize = 24;
        m_styleState.textColor = Color.white;
        m_style.normal = m_styleState;
    }

    private void OnGUI()
    {
        profileStats();
        if (m_IsShow)
        {
            if (Application.isPlaying)
            {
                if (timeCount >= 1)
                {
                    drawStats();
                    // Subtracting one second instead of resetting keeps the overshoot, so 1.3
                    // accumulated leaves 0.3 toward the next refresh.
                    timeCount -= 1;
                }
            }
            else if (m_IsShowEditor)
            {
                drawStats();
            }
        }

        // drawStats ends both of its lines with a newline, so this gives 2, and with the default
        // font base of 50 the box is 50 * 3 + 15 = 165 pixels tall.
        int lineCount = text.ToString().Where(c => c.Equals('\n')).Count();

        GUI.Box(new Rect(5, 5, 350, (int)m_FontSizeBase * (lineCount + 1) + 15), string.Empty);
        GUI.Label(new Rect(10, 5, Screen.width, Screen.height), text.ToString(), m_style);
    }

    private void profileStats()
    {
        //Count The allocRate
        int c = GC.CollectionCount(0);

        // A change in the generation-0 collection count marks a collection since the previous
        // call.
        if (m_LastCollectNum != c)
        {
            m_LastCollectNum = c;
            m_CollectDeltaTime = Time.realtimeSinceStartup - m_LastCollectTime;
            m_LastCollectTime = Time.realtimeSinceStartup;
            m_LastCollectDeltaTime = Time.deltaTime;
            // m_UsedMemSize has not yet been refreshed here, so this stores the heap size from the
            // previous call.
            m_CollectMemSize = m_UsedMemSize;
        }

        m_UsedMemSize = GC.GetTotalMemory(false);

        if (m_UsedMemSize > m_MaxUsedMemSize)
        {
            m_MaxUsedMemSize = m_UsedMemSize;
        }

        // Samples heap growth over windows of at least 0.3 seconds of real time; the initial -9999
        // forces a sample on the first call.
        if ((Time.realtimeSinceStartup - m_LastAllocSet) > 0.3f)
        {
            long allocRate = m_UsedMemSize - m_LastAllocMemSize;
            m_LastAllocMemSize = m_UsedMemSize;
            m_LastAllocSet = Time.realtimeSinceStartup;

            // A negative difference means the heap shrank, usually from a collection, so the
            // previous rate is kept.
            if (allocRate >= 0)
            {
                m_AllocRate = allocRate;
            }
        }
        timeCount += Time.deltaTime;
    }

    private void drawStats()
    {
        text = new StringBuilder();
        // Uses only the last frame's delta, so the figure is instantaneous, not averaged.
        text.Append((1f / Time.deltaTime).ToString("0.000") + " FPS").AppendLine();
        text.Append("Number of Sprite ").Append(SpriteCreatorMany.GetSpriteCount.ToString(string.Empty)).AppendLine();
    }
}
