/*
 * Draws a full-screen coloured overlay whose opacity follows an animation curve, so the view can
 * be faded in and out. A coroutine started in OnEnable waits for the end of each frame and
 * advances the fade time. While alpha is above zero, it pushes alpha into a material created on
 * first use and draws a viewport quad with GL. FadeIn and FadeOut only set the time, alpha and
 * direction that the coroutine then reads, and OnDisable stops the loop.
 */
using System.Collections;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    [SerializeField]
    private bool m_startFadingOut;
    [SerializeField]
    private string m_shader = "Hidden/Internal-Colored";
    [SerializeField]
    private float m_speedScale = 1f;
    [SerializeField]
    private Color m_color = Color.black;
    [SerializeField]
    private AnimationCurve m_curve = new AnimationCurve(new Keyframe[]
    {
        new Keyframe(0f, 1f),
        new Keyframe(0.5f, 0.5f, -1.5f, -1.5f),
        new Keyframe(1f, 0f)
    });
    private float m_alpha;
    private int m_direction;
    private float m_time;
    private Material m_mat;
    private WaitForEndOfFrame m_waitForEndOfFrame;

    public CameraFade()
    {
    }

    public void Start()
    {
        if (this.m_startFadingOut)
        {
            this.m_alpha = 1f;
        }
        else
        {
            this.m_alpha = 0f;
        }
    }

    public void OnEnable()
    {
        this.m_waitForEndOfFrame = new WaitForEndOfFrame();
        base.StartCoroutine(this.CoUpdateFade());
    }

    public void OnDisable()
    {
        base.StopAllCoroutines();
    }

    public void FadeIn()
    {
        // Starts only from a fully covered screen. Time then runs from 0 to 1, so the curve lowers
        // alpha from 1 toward 0; with a speed scale of 1 this takes about one second.
        if (this.m_alpha >= 1f)
        {
            this.m_alpha = 1f;
            this.m_time = 0f;
            this.m_direction = 1;
        }
    }

    public void FadeOut()
    {
        if (this.m_alpha < 1f)
        {
            // Restarts from a clear screen at time 1. Time runs back toward 0, so alpha climbs
            // toward 1.
            this.m_alpha = 0f;
            this.m_time = 1f;
            this.m_direction = -1;
        }
    }

    private IEnumerator CoUpdateFade()
    {
        for (; ; )
        {
            yield return this.m_waitForEndOfFrame;
            this.UpdateFadeValues();
            if (this.m_alpha > 0f)
            {
                this.UpdateMaterial();
                this.DrawQuad();
            }
        }
    }

    private void UpdateFadeValues()
    {
        if (this.m_direction != 0)
        {
            this.m_time += this.m_direction * Time.deltaTime * this.m_speedScale;
            this.m_alpha = this.m_curve.Evaluate(this.m_time);
            // Stops once the curve reaches either end, so the overlay rests fully clear or fully
            // covered.
            if (this.m_alpha <= 0f || this.m_alpha >= 1f)
            {
                this.m_direction = 0;
            }
        }
    }

    private void UpdateMaterial()
    {
        if (!this.m_mat)
        {
            this.InitMaterial();
        }
        if (this.m_mat.color.a != this.m_alpha)
        {
            Color color = this.m_mat.color;
            color.a = this.m_alpha;
            this.m_mat.color = color;
        }
    }

    private void InitMaterial()
    {
        Shader shader = Shader.Find(this.m_shader);
        if (shader)
        {
            this.m_mat = new Material(shader);
            this.m_mat.color = this.m_color;
            this.m_mat.hideFlags = HideFlags.HideAndDontSave;
            // Depth writes are turned off, so drawing the overlay leaves the depth buffer
            // unchanged.
            this.m_mat.SetInt("_ZWrite", 0);
            this.m_mat.SetInt("_ZTest", 8);
        }
        else
        {
            Debug.LogErrorFormat("SHADER {0} COULD NOT BE FOUND", new object[]
            {
                this.m_shader
            });
        }
    }

    private void DrawQuad()
    {
        GL.PushMatrix();
        // LoadOrtho maps 0..1 onto the viewport, so the unit quad below covers the whole screen.
        GL.LoadOrtho();
        if (this.m_mat.SetPass(0))
        {
            GL.Begin(GL.QUADS);
            GL.Vertex3(0f, 0f, 0f);
            GL.Vertex3(1f, 0f, 0f);
            GL.Vertex3(1f, 1f, 0f);
            GL.Vertex3(0f, 1f, 0f);
            GL.End();
        }
        GL.PopMatrix();
    }
}
