/*
 * Slide-in confirmation dialog. Init sets the message and the two callbacks, activates the parent,
 * and slides the popup from DisappearPosX to x 0 with iTween. Either button runs its callback, if
 * one was given, and slides the popup back out; when that tween ends the popup destroys itself and
 * deactivates its parent, so each instance serves one prompt. The OK button also advances two
 * tutorial steps before its callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopDialogPopup_V3 : MonoBehaviour {

		public delegate void Callback();

		[SerializeField]
		private Text information;
		private Callback okButtonCallback;
		private Callback cancelButtonCallback;
		[SerializeField]
		private float disappearSpeed = 0.2f;
		[SerializeField]
		private float appearSpeed = 0.5f;
		/// <summary>
		/// Local x the popup starts from and returns to; x 0 is its shown position.
		/// </summary>
		[SerializeField]
		private float DisappearPosX = 800;

		public void OKButton(){
				
				if (TutorialProcessController_V3.INSTANCE != null) {

						// The step is saved first so the end-time reset below runs only when one
						// of the two transitions actually happened.
						TutorialProcessController_V3.TutorialProgress tmpProgress = TutorialProcessController_V3.INSTANCE.progress; 
						if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_START_CHECK) {
								TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ITEM_BUTTON;
						}

						if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_START_CHECK) {
								TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ITEM_BUTTON;
						}
						if (tmpProgress != TutorialProcessController_V3.INSTANCE.progress) {

								GameObject obj = GameObject.Find ("Canvas/DevelopStatusPanel/DevelopStatus");
								if (obj != null) {
										DevelopStatus_V3 devStatus = obj.GetComponent<DevelopStatus_V3> ();
										if (devStatus != null) {
												// A missing DevelopStatus object or component skips
												// the reset without error.
												devStatus.TutorialFuncEndtimeZero ();
										}
								}
						}
				}
				
				if (okButtonCallback != null) {
						okButtonCallback ();	
				}
				Disappear ();
		}
	
		public void CancelButton(){				
				if (cancelButtonCallback != null) {
						cancelButtonCallback ();
				}
				Disappear ();
		}

		public void Init(string text, Callback okButton, Callback cancelButton){
				information.text = text;
				okButtonCallback = okButton;
				cancelButtonCallback = cancelButton;
				base.transform.parent.gameObject.SetActive (true);
				Appear ();
		}

		public void Appear(){								
				// Snapping to the off-screen x first makes every appearance slide the same
				// distance, even if an earlier tween left the popup elsewhere.
				transform.localPosition = new Vector2(DisappearPosX, 0);
				StartMove ();
		}

		public void Disappear(){
				// iTween calls destroyGameObject by name when the move ends, so renaming that
				// method stops the teardown.
				iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX, "isLocal",true,"time",disappearSpeed,"oncomplete", "destroyGameObject"));
		}

		private void destroyGameObject(){
				base.transform.parent.gameObject.SetActive (false);
				Destroy (gameObject);
		}

		private void StartMove(){
				iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal",true,"time",appearSpeed));			
		}
}
