/*
 * Shows the business name in career mode, or the free-build label otherwise, on a mesh. A UI text
 * is rendered by a normally disabled camera into a render texture, and a bump map is built from
 * the text's alpha. The text is drawn once the game leaves the menu and again whenever the
 * business-name event fires. In career mode the plate also offers renaming once enough shares are
 * held.
 */
using I2.Loc;

using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class CompanyNamePlate : MonoInteractable {

    public Text m_text;
    public Camera m_textCamera;
    public MeshRenderer m_nameMesh;

    private RenderTexture m_texture;
    private Texture2D m_normalMap;

    void Start()
    {
        // The normal map has the render texture's size, so pixel indices match during ReadPixels.
        m_texture = new RenderTexture(512, 256, 32);
        m_normalMap = new Texture2D(512, 256, TextureFormat.RGBA32, false);

        m_textCamera.targetTexture = m_texture;
        // Kept disabled so it renders only through the explicit Render call in UpdateText.
        m_textCamera.enabled = false;
        m_nameMesh.material.mainTexture = m_texture;
        m_nameMesh.material.EnableKeyword("_NORMALMAP");
        m_nameMesh.material.SetTexture("_BumpMap", m_normalMap);

        StartCoroutine(UpdateTextWhenGameIsLoaded());
        CareerStatus.s_onBusinessNameChanged += UpdateText;
    }

    void OnDestroy()
    {
        CareerStatus.s_onBusinessNameChanged -= UpdateText;
    }

    IEnumerator UpdateTextWhenGameIsLoaded()
    {
        // Polls at the end of each frame until the game mode leaves MENU.
        while (GameController.Get().m_gameMode == GameMode.MENU)
        {
            yield return new WaitForEndOfFrame();
        }
        UpdateText();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> opts = new List<WorldInteraction>();
        if (GameController.Get().m_gameMode == GameMode.CAREER)
        {
            if (CareerStatus.Get().GetShares() >= CareerConstants.s_sharesToChangeName)
            {
                opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.RENAME_COMPANY, WorldInteraction.Control.DEFAULT, delegate ()
                {
                    GameController.Get().SetCurrentState(new UIState(WorkshopUI.m_renameCompany.gameObject, null));
                }));
            } else
            {
                opts.Add(new WorldInteraction(string.Format(ScriptLocalization.InWorldActions.CANT_RENAME_COMPANY, CareerConstants.s_sharesToChangeName.ToPercentage()), WorldInteraction.Control.NONE, delegate ()
                {
                }));
            }
        }
        return opts;
    }

    private void UpdateText()
    {
        if (GameController.Get().m_gameMode == GameMode.CAREER)
        {
            m_text.text = CareerStatus.Get().GetBusinessName();
        } else
        {
            m_text.text = ScriptLocalization.Menu.FreeBuild;
        }
        m_textCamera.enabled = true;
        m_textCamera.Render();
        m_textCamera.enabled = false;

        // ReadPixels copies from the active render texture, so the text just rendered is what gets
        // read.
        RenderTexture.active = m_texture;

        m_normalMap.ReadPixels(new Rect(0, 0, m_normalMap.width, m_normalMap.height), 0, 0);
        var colors = m_normalMap.GetPixels();
        var newColors = new Color[m_normalMap.width * m_normalMap.height];
        for (int y = 0; y < m_normalMap.height; y++)
        {
            for (int x = 0; x < m_normalMap.width; x++)
            {
                // Only nearly opaque pixels at least two pixels inside the border get a computed
                // normal, because the 5 by 5 neighbourhood would otherwise index outside the
                // image; all other pixels get the flat value.
                if (colors[y * m_normalMap.width + x].a > 0.9f
                    && x >= 2
                    && x < m_normalMap.width - 2
                    && y >= 2
                    && y < m_normalMap.height - 2)
                {
                    Vector3 normal = Vector3.zero;
                    for (int i = -2; i <= 2; i++)
                    {
                        for (int j = -2; j <= 2; j++)
                        {
                            // Each neighbour adds the unit vector (j, 1 + 10a, i). An opaque
                            // neighbour two to the right gives (2, 11, 0), about (0.18, 0.98, 0),
                            // and a transparent one gives (2, 1, 0), about (0.89, 0.45, 0), so the
                            // sum tilts toward transparent edges.
                            normal += new Vector3(j, 1f + colors[(y + i) * m_normalMap.width + x + j].a * 10f, i).normalized;
                        }
                    }
                    normal.Normalize();
                    // Maps the unit normal n to 0.75 − 0.25n and stores its x and z as red and
                    // green; a flat n = (0, 1, 0) gives 0.75 and 0.75, matching the background
                    // colour.
                    normal = normal * -0.25f + new Vector3(0.75f, 0.75f, 0.75f);
                    newColors[y * m_normalMap.width + x] = new Color(normal.x, normal.z, 1f, 1f);
                } else
                {
                    newColors[y * m_normalMap.width + x] = new Color(0.75f, 0.75f, 1f, 1f);
                }
            }
        }
        m_normalMap.SetPixels(newColors);
        m_normalMap.Apply();
    }
}
