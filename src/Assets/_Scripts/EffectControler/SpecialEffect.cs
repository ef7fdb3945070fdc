/*
 * Turns a group of particle systems and plain renderers on or off together; Enable and Disable are
 * shorthands for SetEnabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEffect : MonoBehaviour {

    public enum EffectType{
        Once,
        Continuous
    }

    public List<ParticleSystem> particles;
    public List<Renderer> nonParticles;
    public EffectType type;

	void Start () {
	
	}

    void Update () {
	
	}

    public void SetEnabled(bool b) {
        foreach (ParticleSystem particle in particles) {
            switch (type) {
                case EffectType.Continuous:
                    if (b) particle.Play();
                    // A Continuous effect keeps playing when disabled but with emission off, so no
                    // new particles spawn; a Once effect is stopped with Stop instead.
                    particle.enableEmission = b;
                    break;
                case EffectType.Once:
                    if (b) particle.Play();
                    else particle.Stop();
                    break;
            }
        }

        foreach (Renderer r in nonParticles) {
            r.enabled = b;
        }
    }

    public void Disable() {
        SetEnabled(false);
    }

    public void Enable() {
        SetEnabled(true);
    }
}
