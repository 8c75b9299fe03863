/*
 * Keeps the particle system and child animators moving while game time is paused or scaled, by
 * simulating particles with unscaled frame time and running animators on unscaled time.
 */
using UnityEngine;

// 进程暂停的时候粒子系统也启动的
public class ParticaleAnimator : MonoBehaviour {
    private ParticleSystem mParticle;
    private Animator[] mAnimator;

    void Awake() {
        mParticle = GetComponent<ParticleSystem>();
        mAnimator = GetComponentsInChildren<Animator>();
    }

	void Start() {
        if (mAnimator != null) {
            for (int i = 0; i < mAnimator.Length; i++) {
                mAnimator[i].updateMode = AnimatorUpdateMode.UnscaledTime;
            }
        }
    }

    void Update() {
        if (mParticle != null) {
            mParticle.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
