/*
 * Timed hero skills run by HeroController. The caller runs Reset, sets duration and calls Start,
 * then calls Update each frame until isFinished, and finally calls Stop. TornadoSkill plays the
 * tornado animation and strikes both sides at a fixed interval, while AuraSkill only shows an aura
 * object for its duration.
 */
using UnityEngine;

public class TornadoSkill {
    GameObject _hero;
    HeroController _heroController;

    public float duration = 1f;
    float _timer = 0f;
    Animator _anim;

    float _hitDelay = 0.25f;
    float _hitTimer = 0f;
    /// <summary>
    /// Facing saved by Start and restored by Stop, since each strike flips the hero's direction.
    /// </summary>
    int _defaultHeroDirection = 1;

    public TornadoSkill(GameObject hero) {
        this._hero = hero;
        this._anim = hero.GetComponent<Animator>();
        this._heroController = hero.GetComponent<HeroController>();
    }

    public void Start() {
        this._anim.SetBool("Tornado", true);
        this._defaultHeroDirection = this._heroController.direction;
    }

    public void Reset() {
        this._timer = 0f;
        this._hitTimer = 0f;
    }

    public void Update() {
        // The timer check comes first, so no strike happens on the frame the duration runs out.
        this._timer += Time.deltaTime;
        if (isFinished()) {
            return;
        }

        this._hitTimer += Time.deltaTime;
        if (this._hitTimer >= this._hitDelay) {
            // Strikes the back side and then the front, leaving direction as it was. Subtracting
            // the delay keeps the remainder, so 0.27 becomes 0.02, and at most one double strike
            // happens per frame.
            this._heroController.direction = -this._heroController.direction;
            this._heroController.DealDamage();

            this._heroController.direction = -this._heroController.direction;
            this._heroController.DealDamage();

            this._hitTimer -= this._hitDelay;
        }
    }

    public bool isFinished() {
        return this._timer >= this.duration;
    }

    public void Stop() {
        this._anim.SetBool("Tornado", false);
        this._heroController.direction = this._defaultHeroDirection;
    }
}

public class AuraSkill {
    GameObject _aura;
    public float duration = 1f;
    float _timer = 0f;

    public AuraSkill(GameObject aura) {
        this._aura = aura;
    }

    public void Start() {
        this._aura.SetActive(true);
    }

    public void Reset() {
        this._timer = 0f;
    }

    public void Update() {
        this._timer += Time.deltaTime;
        if (isFinished()) {
            return;
        }
    }

    public bool isFinished() {
        return this._timer >= this.duration;
    }

    public void Stop() {
        this._aura.SetActive(false);
    }
}
