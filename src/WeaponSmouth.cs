/*
 * Sways the weapon's local position against the joystick axes within a clamp and eases it there
 * from the rest position captured in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;

// Покачивание орудия вслед за отклонением джойстика.

public class WeaponSmouth : MonoBehaviour {
	private Vector3 def;		// исходное локальное положение орудия
	public float smooth;		// степень сглаживания
	public float amount;		// множитель отклонения
	public float MaxAmount;		// max значение покачивания.




	void Start () {
		def = transform.localPosition;
	}

	void Update () {


					float hor = - CrossPlatformInputManager.GetAxis("Horizontal1") * amount;
					float ver = - CrossPlatformInputManager.GetAxis("Vertical1") * amount;
		
				// Each offset is limited to ±MaxAmount, so the sway never goes beyond it on either
				// axis.
				if(hor > MaxAmount)
					{
						hor = MaxAmount;
					}
				if(hor < -MaxAmount)
					{
						hor = -MaxAmount;
					}
				if(ver > MaxAmount)
					{
						ver = MaxAmount;
					}
				if(ver < -MaxAmount)
					{
						ver = -MaxAmount;
					}

					Vector3 final = new Vector3(def.x + hor, def.y+ ver, def.z);
					// Lerp by deltaTime × smooth covers that fraction of the remaining gap each
					// frame, so smooth 5 at 60 fps moves about 8%.
					transform.localPosition = Vector3.Lerp(transform.localPosition, final, Time.deltaTime * smooth); }
				 }
