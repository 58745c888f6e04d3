/*
 * Start destroys this object unless Magic.I.generateOnlyFinger is set. Otherwise it clones origin
 * under this transform and collects the ParticleSystem of every child into confetti. Update then
 * uses the first system's playing state and the in-game UICamera to choose between playing and
 * stopping. The whole set plays while that camera is missing, inactive or has a zero event mask,
 * and stops while the camera is active and taking input.
 */
using UnityEngine;

using System.Collections.Generic;

public class Confetti : MonoBehaviour
{
    public GameObject origin;

    public Material[] materials;

    public List<ParticleSystem> confetti;

    public Color[] colors;

    private UICamera    ingame_camera;

    // Use this for initialization
    void Start ()
    {
        if (!Magic.I.generateOnlyFinger)
        {
            Destroy(gameObject);
            return;
        }

		// instanciate confettis object by duplicating them		
        for (int i = 1; i < colors.Length; i++)
        {
            // The loop starts at 1, so it makes colors.Length - 1 clones. For example, 5 colors
            // give 4 clones named Confetti2 to Confetti5.
            GameObject confettii = (GameObject) Instantiate(origin, origin.transform.position, origin.transform.rotation);
            confettii.transform.parent = transform;
            confettii.name = "Confetti" + (i + 1);
        }

        foreach (Transform t in transform)
        {
           confetti.Add(t.GetComponent<ParticleSystem>()); 
        }
    }
	
	// We want to display confetti when popup good job is displayed
	void Update ()
    {
        // does InGame exist ?
        if (Automata.I.isIG && ingame_camera == null)
        {
            ingame_camera = SuckLess.Get<UICamera>(InGame.I.gameObject, "Camera");
        }

        // display can only become true while the first system is idle, so PlayParticles is not
        // restarted every frame while confetti is falling.
        bool display = false;
		// display if not playing and no UI clicking received (InGame)
        if (!confetti[0].isPlaying)
        if (ingame_camera == null || (ingame_camera != null && (ingame_camera.gameObject.activeInHierarchy == false || ingame_camera.eventReceiverMask == 0)))
        {
            display = true;
        }

        if (confetti[0].isPlaying && ingame_camera != null && ingame_camera.gameObject.activeInHierarchy && ingame_camera.eventReceiverMask != 0)
        {
            StopParticles();
        }

        if (display)
        {
        	PlayParticles();
        }
	}

    public void StopParticles()
    {
        for (int i = 0; i < confetti.Count; i++)
        {
            confetti[i].Stop();
            confetti[i].Clear();
        }
    }

    public void PlayParticles()
    {
        for (int i = 0; i < confetti.Count; i++)
        {
            confetti[i].GetComponent<ParticleSystemRenderer>().material = (i %2 == 0)? materials[0] : materials[1];
            // Start delays step by 4 seconds per index: index 0 starts at once and index 2 after 8
            // seconds. Even indices take materials[0] and odd ones materials[1].
            confetti[i].startDelay = 4 * i;
            confetti[i].startColor = colors[i];   // rainbow

            confetti[i].Play();
        }
    }
}
