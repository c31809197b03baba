/*
 * Draws a Unity IMGUI debug panel for browsing parts in up to three columns. The left column
 * counts parts per type and shows the best rig that can be built. The middle column lists the
 * parts of a clicked type by quality. The right column previews the clicked part, with sliders for
 * rotation and zoom. Per-type counts and the best rig are cached in fields and rebuilt only when
 * career kudos change, while the selected type, part and orientation carry over between frames.
 */
using System;
using System.Linq;
using UnityEngine;

public class PartsDebug
{

	public PartsDebug()
	{
	}

	public void DoParts()
	{
		using (new GUILayout.HorizontalScope(new GUILayoutOption[0]))
		{
			using (new GUILayout.VerticalScope(new GUILayoutOption[0]))
			{
				GUILayout.Label("Available parts", new GUILayoutOption[0]);
				// Each index from 0 to typeCount-1 is cast straight to a PartDesc.Type value, so
				// index i holds the counts for the enum member whose value is i.
				int typeCount = 34;
				// The fields start as empty arrays, so this allocates them on the first call only.
				if (this.m_totalByType.Length == 0)
				{
					this.m_totalByType = new int[typeCount];
					this.m_availableByType = new int[typeCount];
				}
				// m_kudos starts at -1, so the first call recomputes unless kudos are -1.
				// Otherwise the two full scans of every part for each type, and the rig build, run
				// only when kudos change.
				if (this.m_kudos != CareerStatus.Get().GetKudos())
				{
					this.m_kudos = CareerStatus.Get().GetKudos();
					for (int i = 0; i < typeCount; i++)
					{
						// A local copy, so each lambda reads the type for this pass of the loop.
						PartDesc.Type type = (PartDesc.Type)i;
						this.m_availableByType[i] = Enumerable.Count<PartDesc>(PartsDatabase.GetAllParts(), (PartDesc x) => x.m_type == type && CareerStatus.Get().IsAvailableInShop(x));
						this.m_totalByType[i] = Enumerable.Count<PartDesc>(PartsDatabase.GetAllParts(), (PartDesc x) => x.m_type == type);
					}
					this.m_best = RandomJobComputer.BuildBestPossibleRig();
				}
				for (int j = 0; j < typeCount; j++)
				{
					PartDesc.Type type = (PartDesc.Type)j;
					if (GUILayout.Button(string.Format("{0}: {1}/{2}", new object[]
					{
						type,
						this.m_availableByType[j],
						this.m_totalByType[j]
					}), new GUILayoutOption[0]))
					{
						// The middle column appears in the layout once m_selectedType is set.
						this.m_selectedType = new PartDesc.Type?(type);
					}
				}
				if (this.m_best != null)
				{
					GUILayout.Label("Best possible computer", new GUILayoutOption[0]);
					GUILayout.Label("Cost: " + this.m_best.GetResaleValue().ToCash(), new GUILayoutOption[0]);
					GUILayout.Label("3DMarkCPU: " + this.m_best.Get3dMarkCPUScore(), new GUILayoutOption[0]);
					GUILayout.Label("3DMarkGPU: " + this.m_best.Get3dMarkGPUScore(), new GUILayoutOption[0]);
					GUILayout.Label("3DMark: " + this.m_best.Get3dMarkScore(), new GUILayoutOption[0]);
					this.DoPart(this.m_best.caseID);
					this.DoPart(this.m_best.motherboardID);
					this.DoPart(this.m_best.cpuID);
					this.DoPart(this.m_best.cpuCoolerID);
					this.DoPart(this.m_best.psuID);
					this.DoParts(this.m_best.ramSlots);
					this.DoParts(this.m_best.pciSlots);
					this.DoParts(this.m_best.storageSlots);
				}
				else
				{
					GUILayout.Label("Best possible computer can't be build (check log)", new GUILayoutOption[0]);
					// With no complete rig, this shows only the best CPU and GPU, each picked
					// against an empty ComputerSave.
					this.DoPart(RandomJobComputer.GetBestPart(new ComputerSave(), PartDesc.Type.CPU));
					this.DoPart(RandomJobComputer.GetBestPart(new ComputerSave(), PartDesc.Type.GPU));
				}
			}
			if (this.m_selectedType != null)
			{
				using (new GUILayout.VerticalScope(new GUILayoutOption[0]))
				{
					this.m_available = GUILayout.Toggle(this.m_available, "Show only available parts", new GUILayoutOption[0]);
					// Keeps parts of the selected type, and only shop-available ones when the
					// toggle is on, ordered highest quality first.
					foreach (PartDesc partDesc in (from x in PartsDatabase.GetAllParts()
					where x.m_type == this.m_selectedType.Value && (!this.m_available || CareerStatus.Get().IsAvailableInShop(x))
					select x).OrderByDescending((PartDesc x) => x.GetQuality()))
					{
						// The ".##" format has no leading zero placeholder, so a quality of 0.756
						// prints as ".76" and 1.5 prints as "1.5".
						string label = string.Format("{0} ({1:.##})", partDesc.m_uiName, partDesc.GetQuality());
						if (!CareerStatus.Get().IsAvailableInShop(partDesc))
						{
							// Parts locked in the shop get their kudos unlock value appended.
							label += string.Format(" <{0}K>", partDesc.m_kudosUnlock);
						}
						if (GUILayout.Button(label, new GUILayoutOption[0]))
						{
							// On the first pick, or a pick of another type, this loads that part's
							// stored orientation into the sliders without re-rendering. A part of
							// the same type is re-rendered with the current slider values.
							if (this.m_selectedPart == null || this.m_selectedPart.m_type != partDesc.m_type)
							{
								Vector4 rotZoomForPart = UnityEngine.Object.FindObjectOfType<ComponentPreview>().GetRotZoomForPart(partDesc);
								this.m_rotX = rotZoomForPart.x;
								this.m_rotY = rotZoomForPart.y;
								this.m_rotZ = rotZoomForPart.z;
								this.m_zoom = rotZoomForPart.w;
							}
							else
							{
								ComponentPreview.RefreshPreview(partDesc, true, new Vector3(this.m_rotX, this.m_rotY, this.m_rotZ), this.m_zoom);
							}
							this.m_selectedPart = partDesc;
						}
					}
				}
			}
			if (this.m_selectedPart != null)
			{
				using (new GUILayout.VerticalScope(new GUILayoutOption[0]))
				{
					GUILayout.Label(this.m_selectedPart.m_uiName, new GUILayoutOption[0]);
					GUILayout.Label(this.m_selectedPart.m_id, new GUILayoutOption[0]);
					GUILayout.Label("Current Image", new GUILayoutOption[0]);
					Sprite productIcon = PartsDatabase.GetProductIcon(this.m_selectedPart);
					if (productIcon)
					{
						GUILayout.Box(productIcon.texture, new GUILayoutOption[0]);
					}
					GUILayout.Label("Make Screenshot", new GUILayoutOption[0]);
					GUILayout.Box(ComponentPreview.GetPreview(this.m_selectedPart, false).texture, new GUILayoutOption[0]);
					// Rotations are floored to whole degrees within -180..180. Zoom stays
					// fractional within 0.001..2.
					float rotY = Mathf.Floor(GUILayout.HorizontalSlider(this.m_rotY, -180f, 180f, new GUILayoutOption[0]));
					float rotX = Mathf.Floor(GUILayout.HorizontalSlider(this.m_rotX, -180f, 180f, new GUILayoutOption[0]));
					float rotZ = Mathf.Floor(GUILayout.HorizontalSlider(this.m_rotZ, -180f, 180f, new GUILayoutOption[0]));
					float zoom = GUILayout.HorizontalSlider(this.m_zoom, 0.001f, 2f, new GUILayoutOption[0]);
					GUILayout.Label(string.Format("{0} {1} {2} {3}", new object[]
					{
						rotX,
						rotY,
						rotZ,
						zoom
					}), new GUILayoutOption[0]);
					// The preview is re-rendered only when a slider value changed, not on every
					// frame.
					if (rotX != this.m_rotX || rotY != this.m_rotY || rotZ != this.m_rotZ || zoom != this.m_zoom)
					{
						this.m_rotX = rotX;
						this.m_rotY = rotY;
						this.m_rotZ = rotZ;
						this.m_zoom = zoom;
						ComponentPreview.RefreshPreview(this.m_selectedPart, true, new Vector3(this.m_rotX, this.m_rotY, this.m_rotZ), this.m_zoom);
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws one name per slot, and DoPart skips empty (null) slots.
	/// </summary>
	private void DoParts(PartInstance[] part)
	{
		foreach (PartInstance partInstance in part)
		{
			this.DoPart(partInstance);
		}
	}

	private void DoPart(PartInstance part)
	{
		if (part != null)
		{
			GUILayout.Label(part.GetPart().m_uiName, new GUILayoutOption[0]);
		}
	}

	private void ApplyNewOrientation(PartDesc p, Vector4 rotZoom)
	{
	}

	/// <summary>
	/// The -1 sentinel forces a recount on the first draw.
	/// </summary>
	private int m_kudos = -1;

	private int[] m_availableByType = new int[0];

	private int[] m_totalByType = new int[0];

	private PartDesc.Type? m_selectedType;

	private PartDesc m_selectedPart;

	private bool m_available;

	private ComputerSave m_best;

	private float m_rotY;

	private float m_rotX;

	private float m_rotZ;

	/// <summary>
	/// Starts at 1 and is overwritten when a part's stored orientation is loaded.
	/// </summary>
	private float m_zoom = 1f;
}
