/*
 * Holds an Inspector-editable list of GameObjects and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleList :  MonoBehaviour{
	public List<GameObject> Particles = new List<GameObject>();
}
