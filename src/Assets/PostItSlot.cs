/*
 * Holds at most one PostIt note, either a job note or an auction note, in one of three kinds of
 * slot: a plain storage slot, an auction slot that hands out fresh auction notes, or a slot tied
 * to a BenchSlot. Awake subscribes to the WorkshopController pick-up and drop callbacks. While a
 * note is carried, every slot highlights itself and switches layer according to CanDrop.
 * GetInteractions chooses actions from what the slot holds and what the player carries. Those
 * actions call back into WorkshopController and, for bench slots, mark the bench status for
 * refresh.
 */
using ElraTor;
using UnityEngine;
using System;
using System.Collections.Generic;
using I2.Loc;

public class PostItSlot : MonoInteractable {
	/// <summary>
	/// When set, Awake fills the slot with an auction note, and CanDrop accepts only auction notes.
	/// </summary>
	public bool m_isAuctionSlot;
	/// <summary>
	/// Tested with Unity's implicit bool, so a destroyed note also reads as empty.
	/// </summary>
	private PostIt m_postIt;
	[HideInInspector]
	public BenchSlot m_benchSlot;

	/// <summary>
	/// Reparents without keeping world position, then zeroes the local pose so the note sits
	/// exactly on the slot. When interactive is true, layer 22 is forced; otherwise IsActive
	/// decides.
	/// </summary>
	public void AddPostIt(PostIt pit, bool interactive = false) {
		m_postIt = pit;
		pit.transform.SetParent(transform, false);
		pit.transform.localPosition = Vector3.zero;
		pit.transform.localRotation = Quaternion.identity;
		UpdateLayer(interactive);
	}

	public void Awake() {
		// Get() returns the instance assigned in WorkshopController.Awake, so that Awake must
		// already have run.
		WorkshopController.Get().OnPickUpPostIt += OnPickUpPostIt;
		WorkshopController.Get().OnDropPostIt += OnDropPostIt;

		if (m_isAuctionSlot) {
			AddPostIt(WorkshopController.Get().m_postItPrefab.InstantiateAuction());
		} else {
			DisableLayer();
		}
	}

	public void OnDestroy() {
		WorkshopController.Get().OnPickUpPostIt -= OnPickUpPostIt;
		WorkshopController.Get().OnDropPostIt -= OnDropPostIt;
	}

	public void Clear() {
		if (m_postIt) {
			UnityEngine.Object.Destroy(m_postIt.gameObject);
		}
		m_postIt = null;
		DisableLayer();
	}

	public bool CanDrop(PostIt postIt) {
		
		// Bench slot rules: a different note already here blocks the drop. An auction needs a case
		// in the bench. A BUILD job is always accepted. Anything else needs the bench to have no
		// job (jobID 0) and no running auction.
		if(m_benchSlot){
			if(m_postIt && m_postIt != postIt){
				return false;
			}
			//Limit Auction drop here
			if(postIt.IsAuction()) {
				if(m_benchSlot.GetComputer().caseID == null) {
					//Can't auction an empty slot!
					return false;
				}
			}
			else if (postIt.GetJob().GetJobType() == JobDesc.Type.BUILD)
			{
				// Building jobs can always be dropped on a bench slot
				return true;
			}

			return m_benchSlot.m_status.jobID == 0 && CareerStatus.Get().GetAuction(m_benchSlot.GetComputer()) == null;
		}
		
		if(m_isAuctionSlot) {
			return postIt.IsAuction();
		}
		if(postIt.IsAuction())
			return false;
		
		// Plain slot: accepts when empty, or when its note has been reparented elsewhere, for
		// example under the camera after a pick-up.
		return m_postIt == null || m_postIt.transform.parent != this.transform;
	}

	/// <summary>
	/// Returns 0 both for an empty slot and for an auction note. WorkshopController treats 0 as a
	/// free slot.
	/// </summary>
	public int GetJobId() {
		if(m_postIt && !m_postIt.IsAuction())
			return m_postIt.GetJob().GetId();
		return 0;
	}
	
	public override bool IsActive() {
		if(m_benchSlot){
			//Only on the bench
			if(m_benchSlot.m_type != BenchSlot.Type.WORKBENCH &&  m_benchSlot.m_type != BenchSlot.Type.DELIVERY)
				return false;
			int jobId = m_benchSlot.m_status.jobID;
			//Or empty slot or job slot (avoid to detect auction)
			if(jobId != 0 && CareerStatus.Get().GetJob(jobId).GetJobType() != JobDesc.Type.BUILD)
				return false;
		}
		PostIt postIt = WorkshopController.Get().GetCarriedPostIt();
		if(postIt && !CanDrop(postIt))
			return false;
		Auction auction = m_postIt? m_postIt.GetAuction() : null;
		// An auction with 0 or fewer days to go can no longer be interacted with.
		if( auction != null && auction.m_daysToGo <= 0)
			return false;
		return true;
	}
	
	public override List<WorldInteraction> GetInteractions() {
		List<WorldInteraction> actions = new List<WorldInteraction>();

		if (m_postIt) {
			if (WorkshopController.Get().CanPickUp()) {
				if (m_benchSlot) {
					if(m_postIt.IsAuction()) {
						actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.REMOVE_AUCTION, WorldInteraction.Control.DEFAULT, () => {
							Destroy(m_postIt.gameObject);
							m_postIt = null;

							//Remove auction
							Auction auction = CareerStatus.Get().GetAuction(m_benchSlot.GetComputer());
							CareerStatus.Get().RemoveAuction(auction);
							
							m_benchSlot.UpdatePostIt();
							m_benchSlot.updateStatus = true;
						}));
					} else {
						// Picking a job note off a bench unassigns the job and resets the bench's
						// jobID to 0.
						actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.PICK_UP_POST_IT, WorldInteraction.Control.DEFAULT, () => {
							WorkshopController.Get().PickUpPostIt(m_postIt);
							m_postIt = null;

							Job job = CareerStatus.Get().GetJob(m_benchSlot.m_status.jobID);
							job.OnUnassign();
							m_benchSlot.m_status.jobID = 0;
							m_benchSlot.updateStatus = true;
						}));
					}
				} else if(m_isAuctionSlot) {
					actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.PICK_UP_AUCTION_POST_IT, WorldInteraction.Control.DEFAULT, () => {
						// The auction slot keeps its own note and gives the player a new auction
						// instance each time.
						WorkshopController.Get().PickUpPostIt(WorkshopController.Get().m_postItPrefab.InstantiateAuction());
					}));
				} else {
					actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.PICK_UP_POST_IT, WorldInteraction.Control.DEFAULT, () => {
						WorkshopController.Get().PickUpPostIt(m_postIt);
						m_postIt = null;
					}));
				}
			} else if (m_isAuctionSlot && WorkshopController.Get().GetCarriedPostIt() && WorkshopController.Get().GetCarriedPostIt().IsAuction()) {
				actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.STORE_POST_IT, WorldInteraction.Control.DEFAULT, () => {
					// The carried auction note is destroyed because this slot already shows its
					// own, then the carried state is cleared.
					Destroy(WorkshopController.Get().GetCarriedPostIt().gameObject);
					WorkshopController.Get().DropPostIt(this);
				}));
			}else {
				actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.DROP_TO_INTERACT, WorldInteraction.Control.NONE));
			}
		} else {
			PostIt postIt = WorkshopController.Get().GetCarriedPostIt();
			if (postIt) {
				if (m_benchSlot) {
					actions.Add(new WorldInteraction(postIt.IsAuction() ? ScriptLocalization.InWorldActions.START_AUCTION : ScriptLocalization.InWorldActions.PLACE_POST_IT, WorldInteraction.Control.DEFAULT, () => {
						// DropPostIt(BenchSlot) validates the drop and destroys the carried note;
						// the bench then shows its own note through UpdatePostIt.
						WorkshopController.Get().DropPostIt(m_benchSlot);
						m_benchSlot.UpdatePostIt();
						m_benchSlot.updateStatus = true;
					}));
				} else {
					actions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.STORE_POST_IT, WorldInteraction.Control.DEFAULT, () => {
						// AddPostIt must come first: it takes over the carried object, and only
						// then does DropPostIt restore its scale and clear the carried reference.
						AddPostIt(postIt, true);
						WorkshopController.Get().DropPostIt(this);
					}));
				}
			}
		}

		return actions;
	}

	public override void SetSelected(bool selected) {
		// The selection state is only shown while the slot holds a note.
		base.SetSelected(selected && m_postIt);
	}

	private void UpdateLayer(bool interactive = false) {
		if (interactive) {
			gameObject.layer = 22;
		} else {
			gameObject.layer = IsActive() ? 22 : 0;
		}
	}

	private void DisableLayer() {
		gameObject.layer = 0;
	}

	private void OnPickUpPostIt(PostIt postIt) {
		// Each slot highlights itself only if it would accept the picked-up note.
		bool active = CanDrop(postIt);
		SetHighlighted(active);
		UpdateLayer(active);
	}

	private void OnDropPostIt(PostIt postIt) {
		SetHighlighted(false);
		UpdateLayer(false);
	}
}
