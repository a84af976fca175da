/*
 * Each frame casts a ray from the mouse through the main camera against layers 8, 11 and 16. It
 * highlights the renderers of the hit object by switching their shaders to self-illuminated, and
 * restores the previous object's materials when the pointer moves or leaves. The renderer group is
 * the hit object's children, or its parent's children when that parent is tagged "WoodGroup" or
 * the object is on layer 16. Original materials are saved under sequential Id keys and replayed in
 * the same order on restore. A left click, when the cursor is not over the GUI, runs ActionOnClick
 * on the pointed object or its group.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hand : MonoBehaviour
{
	/// <summary>
	/// The object currently highlighted; null when nothing is.
	/// </summary>
	public GameObject PointedObject;

	/// <summary>
	/// Original materials of the highlighted renderers, keyed by visit order: mesh renderers first,
	/// then skinned ones.
	/// </summary>
	public Dictionary<int, Material> Materials = new Dictionary<int, Material>();
	/// <summary>
	/// Scratch out-parameter for dictionary lookups during restore.
	/// </summary>
	public Material material;
	/// <summary>
	/// Running key counter, reset to 0 after every save or restore pass.
	/// </summary>
	public int Id;

	void Start ()
	{

	}

	void Update ()
	{
		RaycastHit hit = new RaycastHit ();
		// Layer 11 is in the mask, so it blocks the ray, but a hit on it is treated as no hit,
		// which clears the highlight below.
		if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, float.MaxValue, (1 << 8) | (1 << 11) | (1 << 16))
		    && hit.collider.gameObject.layer != 11) {
			
				MeshRenderer[] SelectableMeshesRenderer = hit.collider.gameObject.GetComponentsInChildren<MeshRenderer> ();
				// A "WoodGroup" parent makes the whole group highlight together.
				if (hit.collider.transform.parent != null) {
					if (hit.collider.transform.parent.tag == "WoodGroup") {
						SelectableMeshesRenderer = hit.collider.transform.parent.GetComponentsInChildren<MeshRenderer> ();
					}
				}
				// Layer 16 objects always use their parent's renderers.
				if (hit.collider.gameObject.layer == 16) {
					SelectableMeshesRenderer = hit.collider.transform.parent.GetComponentsInChildren<MeshRenderer> ();
				}

				SkinnedMeshRenderer[] SelectableSkinnedMeshesRenderer = hit.collider.gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
				if (hit.collider.transform.parent != null) {
					if (hit.collider.transform.parent.tag == "WoodGroup") {
						SelectableSkinnedMeshesRenderer = hit.collider.transform.parent.GetComponentsInChildren<SkinnedMeshRenderer> ();
					}
				}
				if (hit.collider.gameObject.layer == 16) {
					SelectableSkinnedMeshesRenderer = hit.collider.transform.parent.GetComponentsInChildren<SkinnedMeshRenderer> ();
				}

				// The old highlight is restored before the new one is saved, even when the same
				// object is still pointed, so each frame restores and re-highlights it. The
				// gathering rules must match the save pass so the keys line up.
				if (PointedObject != null) {

					MeshRenderer[] PreviousMeshesRenderer = PointedObject.GetComponentsInChildren<MeshRenderer> ();
					if (PointedObject.transform.parent != null) {
						if (PointedObject.transform.parent.tag == "WoodGroup") {
							PreviousMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<MeshRenderer> ();
						}
					}
					if (PointedObject.layer == 16) {
						PreviousMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<MeshRenderer> ();
					}

					SkinnedMeshRenderer[] PreviousSkinnedMeshesRenderer = PointedObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
					if (PointedObject.transform.parent != null) {
						if (PointedObject.transform.parent.tag == "WoodGroup") {
							PreviousSkinnedMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<SkinnedMeshRenderer> ();
						}
					}
					if (PointedObject.layer == 16) {
					
						PreviousSkinnedMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<SkinnedMeshRenderer> ();
						
					}


					foreach (MeshRenderer meshRenderer in PreviousMeshesRenderer) {

						// Renderers tagged "Ball" are skipped in both the save and the restore
						// passes, which keeps their keys aligned.
						if (meshRenderer.tag == "Ball") {
							continue;
						}

						Materials.TryGetValue (Id, out material);
						Id++;

						meshRenderer.material = material;
						// Once the saved material is assigned, its shader is switched back to
						// "Diffuse".
						meshRenderer.material.shader = Shader.Find ("Diffuse");
					}

					foreach (SkinnedMeshRenderer skinnedMeshRenderer in PreviousSkinnedMeshesRenderer) {

						if (skinnedMeshRenderer.tag == "Ball") {
								continue;
						}

						Materials.TryGetValue (Id, out material);
						Id++;

						skinnedMeshRenderer.material = material;
						skinnedMeshRenderer.material.shader = Shader.Find ("Diffuse");
					}

					// Clearing is required before the next Add calls, because Dictionary.Add
					// throws on a duplicate key.
					Materials.Clear ();
					Id = 0;
				}

				foreach (MeshRenderer meshRenderer in SelectableMeshesRenderer) {

					if (meshRenderer.tag == "Ball") {
							continue;
					}

					// For example, three mesh renderers and one skinned renderer store keys 0, 1,
					// 2 and then 3.
					Materials.Add (Id, meshRenderer.material);
					Id++;

					meshRenderer.material.shader = Shader.Find ("Self-Illumin/Diffuse");
				}


				foreach (SkinnedMeshRenderer skinnedMeshRenderer in SelectableSkinnedMeshesRenderer) {

					if (skinnedMeshRenderer.tag == "Ball") {
						continue;
					}
				
					Materials.Add (Id, skinnedMeshRenderer.material);
					Id++;

					skinnedMeshRenderer.material.shader = Shader.Find ("Self-Illumin/Diffuse");

				}

				// Reset so the next restore pass reads from key 0.
				Id = 0;
				PointedObject = hit.collider.gameObject;

		} else if (PointedObject != null) {

			// Nothing selectable is under the pointer, so the previous highlight is restored and
			// forgotten.
			MeshRenderer[] PreviousMeshesRenderer = PointedObject.GetComponentsInChildren<MeshRenderer> ();

			if (PointedObject.transform.parent != null) {
				if (PointedObject.transform.parent.tag == "WoodGroup") {
					PreviousMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<MeshRenderer> ();
				}
			}

			if (PointedObject.layer == 16) {
				PreviousMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<MeshRenderer> ();
			}

			SkinnedMeshRenderer[] PreviousSkinnedMeshesRenderer = PointedObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
			
			if (PointedObject.transform.parent != null) {
				if (PointedObject.transform.parent.tag == "WoodGroup") {
					PreviousSkinnedMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<SkinnedMeshRenderer> ();
				}
			}

			if (PointedObject.layer == 16) {
				PreviousSkinnedMeshesRenderer = PointedObject.transform.parent.GetComponentsInChildren<SkinnedMeshRenderer> ();
			}
			
		

			foreach (MeshRenderer meshRenderer in PreviousMeshesRenderer) {

					if (meshRenderer.tag == "Ball") {
						continue;
				}

					Materials.TryGetValue (Id, out material);
					Id++;

					meshRenderer.material = material;
					meshRenderer.material.shader = Shader.Find ("Diffuse");
			}


			foreach (SkinnedMeshRenderer skinnedMeshRenderer in PreviousSkinnedMeshesRenderer) {

					if (skinnedMeshRenderer.tag == "Ball") {
						continue;
					}
				

					Materials.TryGetValue (Id, out material);
					Id++;
				
					skinnedMeshRenderer.material = material;
					skinnedMeshRenderer.material.shader = Shader.Find ("Diffuse");

			}

			Materials.Clear ();
			Id = 0;
			// Null makes later frames skip the restore until something new is pointed.
			PointedObject = null;
		}

		// Clicks are ignored while the "GUI"-tagged object's UniqueSurvivor reports CursorOnGui.
		if (GameObject.FindGameObjectWithTag ("GUI") != null) {
			if (!(GameObject.FindGameObjectWithTag ("GUI").GetComponent<UniqueSurvivor> ().CursorOnGui)) {
				if (Input.GetMouseButtonDown (0)) {
					if (PointedObject != null) {
							// A click on a WoodGroup runs every ActionOnClick in the group; a
							// layer 16 object runs its parent's; any other object runs its own.
							if (PointedObject.transform.parent != null && PointedObject.transform.parent.tag == "WoodGroup") {
									ActionOnClick[] actions;
									actions = PointedObject.transform.parent.GetComponentsInChildren<ActionOnClick> ();
									foreach (ActionOnClick action in actions) {
											action.Action ();
									}
							} else if (PointedObject.layer == 16) {
									PointedObject.transform.parent.GetComponent<ActionOnClick> ().Action ();
							} else {
									PointedObject.GetComponent<ActionOnClick> ().Action ();
							}
					}
				}
			}
		}

	}

	/// <summary>
	/// Forgets the highlight without restoring materials, so renderers keep whatever shader they
	/// have now.
	/// </summary>
	public void ResetPointing(){
		Materials.Clear ();
		Id = 0;
		PointedObject = null;
	}

}
