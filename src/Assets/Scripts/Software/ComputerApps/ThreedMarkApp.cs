/*
 * Runs a simulated benchmark: Run plays three clips, a CPU test and two GPU tests, whose playback
 * speed and frame counters follow the frame rates the computer model reports. Clips play on a
 * render texture shown on a benchmarking page that is moved under the OS so it covers the desktop.
 * When the tests finish or the day ends, scores go to the results page and into the computer's
 * status; a user skip returns to the start page instead. Resizes of the hosting window rescale the
 * system-info grid.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class ThreedMarkApp : MonoBehaviour
{
    public GameObject m_startPage;
    public GameObject m_benchmarkingPage;
    public GameObject m_resultsPage;

    public Text[] m_score;
    public Text m_gpuScore;
    public Text m_gpuTest1;
    public Text m_gpuTest2;
    public Text m_cpuScore;
    public Text m_cpuTest;
    public Text m_gpu;
    public Text m_gpu2;
    public Text m_cpu;
    public Text m_time;
    public GameObject m_gpu2Container;

    public HWMonitor m_hwMonitor;

    public VideoClip[] m_videos;
    public VideoClip[] m_lowVideos;
    public VideoPlayer m_videoPlayer;
    public Text m_benchmarkFPS;
    public Text m_benchmarkFrame;
    public Text m_benchmarkTime;
    public RawImage m_benchmarkPlaybackImage;

    /// <summary>
    /// Target of the video player and source of the playback image; created in Start and released
    /// in OnDestroy.
    /// </summary>
    RenderTexture m_videoTexture;

    /// <summary>
    /// Set by the skip button or by day end; ends the current clip and prevents the next ones.
    /// </summary>
    bool m_skipVideo;
    bool m_dayEnded;

    [SerializeField]
    UnityEngine.UI.GridLayoutGroup m_systemInfoGrid;
    [SerializeField]
    float m_minSystemInfoCellWidth;

    private WindowFrame m_window;
    Vector2 m_lastWindowRTOffsetMax;
    Vector2 m_lastWindowRTOffsetMin;

    void Start()
    {
        m_videoTexture = new RenderTexture(1920, 1080, 0);
        m_videoTexture.Create();
        m_videoPlayer.targetTexture = m_videoTexture;
        m_benchmarkPlaybackImage.texture = m_videoTexture;

        SetPage(m_startPage);

        DayMonitor.OnEnd(this, OnDayEnd);

        m_window = GetComponentInParent<WindowFrame>();
        m_window.OnSizeChanged += ResizeSystemInfoGrid;
    }

    public void OnBack()
    {
        SetPage(m_startPage);
    }

    private void OnDestroy()
    {
        m_window.OnSizeChanged -= ResizeSystemInfoGrid;

        m_videoTexture.Release();

        // The benchmarking page is reparented under the OS while running, so it is no longer
        // destroyed with this object and is removed explicitly.
        Destroy(m_benchmarkingPage);
    }

    void SetPage(GameObject page)
    {
        m_startPage.SetActive(page == m_startPage);
        m_benchmarkingPage.SetActive(page == m_benchmarkingPage);
        m_resultsPage.SetActive(page == m_resultsPage);
    }

    public void OnRun()
    {
        StartCoroutine(DoBenchmarking());
    }

    IEnumerator PlayVideo(int clipIndex, System.Func<float> fps, float maxTime)
    {
        // Quality levels above 2 use the full clips; lower levels use the low versions.
        m_videoPlayer.clip = QualitySettings.GetQualityLevel() > 2 ? m_videos[clipIndex] : m_lowVideos[clipIndex];
        m_videoPlayer.frame = 0;
        m_videoPlayer.Prepare();
        m_videoPlayer.playbackSpeed = 1;
        m_videoPlayer.Play();

        float start = Time.realtimeSinceStartup;
        m_benchmarkTime.text = string.Empty;
        m_benchmarkFrame.text = string.Empty;
        m_benchmarkFPS.text = string.Empty;

        //Flush image.
        RenderTexture.active = m_videoTexture;
        // Clears the texture to black so the previous clip's last frame is not shown while the new
        // one prepares.
        GL.Clear(false, true, Color.black);
        RenderTexture.active = null;

        while (!m_videoPlayer.isPrepared)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        float frame = 0;

        // Runs until skipped, until the clip stops after leaving frame 0, or until maxTime real
        // seconds pass.
        while (!m_skipVideo && (m_videoPlayer.frame == 0 || m_videoPlayer.isPlaying) && Time.realtimeSinceStartup < start + maxTime)
        {
            if (m_videoPlayer.frame > 2)
            {
                // After the first few frames the playback speed tracks the simulated rate against
                // 60, so 30 FPS plays at half speed and 120 at double. The 0.001 floor keeps the
                // speed above zero.
                m_videoPlayer.playbackSpeed = Mathf.Max(fps() / 60, 0.001f);
            }

            float duration = Time.realtimeSinceStartup - start;

            int minutes = (int)(duration / 60);
            int seconds = (int)(duration - minutes * 60);
            // The part after the dot is hundredths, so 75.37 seconds shows as 1:15.37.
            int milliseconds = (int)(Mathf.Repeat(duration, 1) * 100);

            m_benchmarkTime.text = $"{minutes}:{seconds:D2}.{milliseconds:D2}";

            // The frame counter accumulates simulated frames, and the shown FPS is that count over
            // elapsed real time.
            frame += Time.deltaTime * fps();
            m_benchmarkFrame.text = ((int)frame).ToString();
            m_benchmarkFPS.text = ((int)frame / duration).ToString(".#");

            yield return new WaitForEndOfFrame();
        }

        m_videoPlayer.Stop();
    }

    public void SkipVideo()
    {
        m_skipVideo = true;
    }

    IEnumerator DoBenchmarking()
    {
        m_dayEnded = false;

        // Reparenting and SetAsLastSibling put the page after the OS's other children, so it is
        // drawn over them.
        m_benchmarkingPage.transform.SetParent(GetComponentInParent<OS>().transform, false);
        m_benchmarkingPage.transform.SetAsLastSibling();
        m_skipVideo = false;

        // The hardware monitor overlay is shown only while the HWINFO program is running.
        m_hwMonitor.gameObject.SetActive(GetComponentInParent<OS>().IsRunning("HWINFO"));

        ComputerSave computer = GetComponentInParent<VirtualComputer>().GetComputer();

        SetPage(m_benchmarkingPage);


        // The debug flag skips all clips and goes straight to results.
        if (!DebugVars.s_instant3DMark)
        {
            ComputerSim computerSim = GetComponentInParent<VirtualComputer>().GetComputerSim();

            // CPU load stays on for all three tests; GPU load is on only for the two GPU tests.
            computerSim.SetCPULoad(true);

            yield return PlayVideo(0, () => computer.Get3dMarkCPUTestScore(computerSim.IsCpuThrottled()), ProgramConstants.s_max3DMarkTestDuration);

            if (!m_skipVideo)
            {
                computerSim.SetGPULoad(true);

                yield return PlayVideo(1, () => computer.Get3dMarkGPUTestScore(1), ProgramConstants.s_max3DMarkTestDuration);

                if (!m_skipVideo)
                {
                    yield return PlayVideo(2, () => computer.Get3dMarkGPUTestScore(2), ProgramConstants.s_max3DMarkTestDuration);
                }

                computerSim.SetGPULoad(false);
            }

            computerSim.SetCPULoad(false);
        }

        // A day end also sets m_skipVideo, so this check separates a user skip, which returns to
        // start, from a day end, which still produces results.
        if (m_skipVideo && !m_dayEnded)
        {
            SetPage(m_startPage);
        }
        else
        {
            CalcResults();
            SetPage(m_resultsPage);
            // One frame passes after the results page becomes active before the grid reads its
            // width.
            yield return null;
            ResizeSystemInfoGrid();
        }
    }

    void CalcResults()
    {
        ComputerSave computer = GetComponentInParent<VirtualComputer>().GetComputer();

        float cpuTest = computer.Get3dMarkCPUTestScore();
        int cpuScore = computer.Get3dMarkCPUScore();
        float gpu1Test = computer.Get3dMarkGPUTestScore(1);
        float gpu2Test = computer.Get3dMarkGPUTestScore(2);
        int gpuScore = computer.Get3dMarkGPUScore();
        int score = computer.Get3dMarkScore();

        foreach (Text text in m_score)
        {
            // The custom format splits off the last three digits, so 12345 becomes "12 345".
            text.text = score.ToString("## ###");
        }

        m_cpuScore.text = cpuScore.ToString("## ###");
        m_gpuScore.text = gpuScore.ToString("## ###");
        m_gpuTest1.text = gpu1Test.ToString("N2") + " FPS";
        m_gpuTest2.text = gpu2Test.ToString("N2") + " FPS";
        m_cpuTest.text = cpuTest.ToString("N2") + " FPS";

        // Only active PCI parts count as GPUs. The first names the main GPU, and a second entry
        // appears only when there are two or more.
        var gpus = computer.pciSlots.Where(x => x != null && x.IsActive());
        m_gpu.text = gpus.First().GetPart().m_uiName;
        m_cpu.text = computer.cpuID.GetPart().m_uiName;
        m_time.text = System.DateTime.Now.ToString();

        m_gpu2Container.SetActive(gpus.Count() > 1);
        if (gpus.Count() > 1)
        {
            m_gpu2.text = gpus.ElementAt(1).GetPart().m_uiName;
        }

        // Records the score on the computer and marks it current, then has the workstation's case
        // refresh its game status.
        computer.m_status.lastBenchMark = score;
        computer.m_status.benchMarkIsCurrent = true;
        computer.m_status.ranBenchMark = true;

        if (GetComponentInParent<WorkStation>())
        {
            GetComponentInParent<WorkStation>().GetComponentInChildren<Case>().UpdateGameStatus();
        }
    }

    void OnDayEnd()
    {
        m_dayEnded = true;
        m_skipVideo = true;
    }

    private void ResizeSystemInfoGrid()
    {
        // Counts grid children, leaving out the second GPU entry while it is hidden.
        var activeItemCount = m_systemInfoGrid.transform.childCount;
        if (!m_gpu2Container.activeInHierarchy)
        {
            --activeItemCount;
        }

        var totalWidth = m_systemInfoGrid.gameObject.rectTransform().rect.width;

        // If the cells cannot all reach the minimum width, each takes the full width. Otherwise
        // the width less the gaps is split evenly: 800 wide, 4 items and spacing 10 give (800 −
        // 30) / 4 = 192.5.
        if (totalWidth < activeItemCount * m_minSystemInfoCellWidth)
        {
            m_systemInfoGrid.cellSize = new Vector2(totalWidth, m_systemInfoGrid.cellSize.y);
        }
        else
        {
            m_systemInfoGrid.cellSize = new Vector2((totalWidth - m_systemInfoGrid.spacing.x * (activeItemCount - 1)) / activeItemCount, m_systemInfoGrid.cellSize.y);
        }
    }
}
