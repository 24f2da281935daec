/*
 * Drives the hero's melee combat. Left and right attack events turn the hero to face a side, check
 * for live monsters in range on that side, and pick the hit or miss animation. DealDamage then
 * applies damage, criticals and life leech to everything in range. Incoming damage arrives through
 * the DamageHero event, which handles invulnerability, evasion, reflection, a red flash and death.
 * Three timed skills (tornado, superpower, invulnerability) are started by events and advanced and
 * stopped in Update. The flags _attacking, _missed, _attacked and _tornado are shared by the
 * attack handlers, EndAttack and Update, and decide which input is accepted.
 */
using System;
using UnityEngine;

public class HeroController : MonoBehaviour {

    /// <summary>
    /// Facing side, 1 for right and -1 for left; the range checks treat monsters at positive x as
    /// on the right and negative x as on the left.
    /// </summary>
    public int direction = 1;
    /// <summary>
    /// Side of an attack input queued during the current swing, replayed by EndAttack.
    /// </summary>
    private int _attackedDirection = 1;
    private Animator _anim;
    private HeroAdvancedStats _stats;
    public AudioSource swordSound;
    public AudioSource hitSound;

    /// <summary>
    /// Set when an attack input arrives in the last 30% of a swing, so EndAttack replays it instead
    /// of going idle.
    /// </summary>
    private bool _attacked = false;
    /// <summary>
    /// True from Attack until EndAttack; while set, new inputs can only be queued.
    /// </summary>
    private bool _attacking = false;
    /// <summary>
    /// True after a swing that found no target; further input is ignored until EndAttack clears it.
    /// </summary>
    private bool _missed = false;

    private TornadoSkill _tornadoSkill;
    private bool _tornado = false;

    private AuraSkill _superpowerSkill;
    private bool _superpower = false;

    public GameObject superpowerAura;

    private AuraSkill _invulnerabilitySkill;
    private bool _invulnerability = false;

    public GameObject invulnerabilityAura;

    /// <summary>
    /// Seconds the damage tint lasts; _restoreColorTimer holds -1 while no tint is pending.
    /// </summary>
    private float _restoreColorTime = 0.5f;
    private float _restoreColorTimer = -1f;
    public Color damaged_color = new Color(1f, 0f, 0f, 1f);

    // Use this for initialization
    void Start() {
        this._anim = GetComponent<Animator>();
        this._stats = GetComponent<HeroAdvancedStats>();

        this._tornadoSkill = new TornadoSkill(gameObject);
        this._superpowerSkill = new AuraSkill(superpowerAura);
        this._invulnerabilitySkill = new AuraSkill(invulnerabilityAura);

        EventsManager.Register("attackleft", AttackLeft);
        EventsManager.Register("attackright", AttackRight);
        // Invulnerability is checked here rather than in TakeDamage, so a hit while the aura is up
        // skips evasion, reflection and the flash entirely.
        EventsManager.Register<float, GameObject>("DamageHero", (float damage, GameObject source) => {
            if (this._invulnerability) {
                return;
            }

            TakeDamage(damage, source);
        });

        // Each skill handler calls Reset before setting the duration and calling Start, so a skill
        // fired while already active restarts its full duration.
        EventsManager.Register("tornadoSkill", () => {
            this._tornado = true;
            this._tornadoSkill.Reset();
            this._tornadoSkill.duration = this._stats.GetTornadoDuration();
            this._tornadoSkill.Start();
        });

        EventsManager.Register("superpowerSkill", () => {
            // The stats component is flagged and asked to refresh through updateherostats; Update
            // reverses both when the skill ends.
            this._stats.superpowerSkill = true;
            EventsManager.Trigger("updateherostats");

            this._superpower = true;
            this._superpowerSkill.Reset();
            this._superpowerSkill.duration = this._stats.GetSuperPowerDuration();
            this._superpowerSkill.Start();
        });

        EventsManager.Register("invulnerabilitySkill", () => {
            this._invulnerability = true;
            this._invulnerabilitySkill.Reset();
            this._invulnerabilitySkill.duration = this._stats.GetInvulnerabilityDuration();
            this._invulnerabilitySkill.Start();
        });
    }

    void AttackLeft() {
        if (this._attacking) {
            // normalizedTime counts whole loops, so the fraction keeps only the progress of the
            // current cycle. For example, 2.8 gives 0.8, which is past 0.7, so the input is
            // queued; 2.5 gives 0.5, so the input is dropped.
            float animationPercentDone = this._anim.GetCurrentAnimatorStateInfo(0).normalizedTime % 1;
            if (animationPercentDone > 0.7) {
                this._attackedDirection = -1;
                this._attacked = true;
            }
            return;
        }

        if (this._missed || this._tornado) {
            return;
        }

        // The x scale is mirrored only when the side changes, so pressing the same side twice does
        // not flip the sprite back.
        if (this.direction == 1) {
            transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, transform.localScale.z);
        }
        this.direction = -1;
        this._attackedDirection = -1;
        Attack();
    }

    /// <summary>
    /// Same flow as AttackLeft with the sides swapped.
    /// </summary>
    void AttackRight() {
        if (this._attacking) {
            float animationPercentDone = this._anim.GetCurrentAnimatorStateInfo(0).normalizedTime % 1;
            if (animationPercentDone > 0.7) {
                this._attackedDirection = 1;
                this._attacked = true;
            }
            return;
        }

        if (this._missed || this._tornado) {
            return;
        }

        if (this.direction == -1) {
            transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, transform.localScale.z);
        }
        this.direction = 1;
        this._attackedDirection = 1;
        Attack();
    }

    /// <summary>
    /// Only chooses the hit or miss animation; damage is applied separately through DealDamage.
    /// </summary>
    void Attack() {
        swordSound.Play();

        this._attacking = true;

        bool hit = false;
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
        float range = this._stats.GetAdvancedStats("range");

        foreach (GameObject monster in monsters) {
            // The hero is treated as standing at x = 0. A monster on the left counts when its
            // center is left of 0 and its collider's right edge reaches past -range. With range
            // 1.5, a collider spanning -2.0 to -1.4 counts, but one spanning -3.0 to -1.6 does
            // not. The empty branches mean in range; everything else is skipped.
            if (this.direction == -1 &&
                monster.transform.position.x < 0 &&
                monster.GetComponent<BoxCollider>().bounds.max.x > -range) {

            } else if (this.direction == 1 &&
                       monster.transform.position.x > 0 &&
                       monster.GetComponent<BoxCollider>().bounds.min.x < range) {

            } else {
                continue;
            }

            // Tagged objects without MonsterStats always count as targets, while monsters with
            // stats count only while current_hp is above 0, so a swing at a dead monster plays the
            // miss animation.
            if (monster.GetComponent<MonsterStats>() == null || monster.GetComponent<MonsterStats>().current_hp > 0) {
                hit = true;
            }
        }

        if (!hit) {
            this._missed = true;
            this._anim.SetTrigger("Miss");
        } else {
            this._anim.SetTrigger("Attack1");
        }
    }

    void EndAttack() {
        // During the tornado the attack flags are left alone; Update clears them when the tornado
        // finishes.
        if (this._tornado) {
            return;
        }
        // The flags are cleared before the replay, so the queued AttackRight or AttackLeft takes
        // the fresh-attack path instead of queueing again.
        this._attacking = false;
        this._missed = false;
        if (!this._attacked) {
            this._anim.SetTrigger("Idle");
        } else if (this._attackedDirection > 0) {
            AttackRight();
        } else {
            AttackLeft();
        }
        
        // The replayed call cannot set _attacked because _attacking is false at that point, so
        // clearing it afterward drops only the input just consumed.
        this._attacked = false;
    }

    void _dealDamage(GameObject monster) {
        bool is_critical = false;
        // crit_chance is a percentage: with 25, any roll up to 0.25 is critical.
        float rnd = UnityEngine.Random.Range(0f, 1f);
        if (rnd <= this._stats.GetAdvancedStats("crit_chance") / 100f) {
            is_critical = true;
        }

        float dmg = this._stats.GetAdvancedStats("power");
        if (is_critical) {
            // crit_damage is extra percent: power 40 with crit_damage 50 gives 40 * 1.5 = 60. The
            // floating text shows the value truncated to an int.
            dmg = dmg * (1f + this._stats.GetAdvancedStats("crit_damage") / 100f);
            EventsManager.Trigger("spawn_text", "critical_text", monster.transform.position + new Vector3(0, 0.1f, 0), ((int)dmg).ToString());
        } else {
            EventsManager.Trigger("spawn_text", "damage_text", monster.transform.position + new Vector3(0, 0.1f, 0), ((int)dmg).ToString());
        }
        monster.GetComponent<MonsterController>().TakeDamage(dmg, true);

        // Life LEECH
        float leech = dmg * this._stats.GetAdvancedStats("life_leech") / 100f;
        // Healing is capped at max_hp: with 95 of 100 hp and 6 leech, current_hp becomes 100, not
        // 101.
        if (this._stats.GetAdvancedStats("current_hp") + leech >= this._stats.GetAdvancedStats("max_hp")) {
            this._stats.SetAdvancedStats("current_hp", this._stats.GetAdvancedStats("max_hp"));
        } else {
            this._stats.SetAdvancedStats("current_hp", this._stats.GetAdvancedStats("current_hp") + leech);
        }
        EventsManager.Trigger("HeroHpUpdate");
    }

    /// <summary>
    /// Used for swing hits and by TornadoSkill, which flips direction around each call to strike
    /// both sides.
    /// </summary>
    public void DealDamage() {
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
        float range = this._stats.GetAdvancedStats("range");

        foreach (GameObject monster in monsters) {
            // Same range test as in Attack but without the hp check, so monsters at 0 hp are still
            // struck.
            if (this.direction == -1 &&
                monster.transform.position.x < 0 &&
                monster.GetComponent<BoxCollider>().bounds.max.x > -range) {

            } else if (this.direction == 1 &&
                       monster.transform.position.x > 0 &&
                       monster.GetComponent<BoxCollider>().bounds.min.x < range) {

            } else {
                continue;
            }

            // Monsters take damage and arrows are destroyed; objects with neither component are
            // not changed.
            if (monster.GetComponent<MonsterController>() != null) {
                _dealDamage(monster);
            } else if (monster.GetComponent<SkeletonArrowBehaviour>() != null) {
                monster.GetComponent<SkeletonArrowBehaviour>().Destroy();
            }

            // The hit sound plays once for each object in range, including ones with neither
            // component.
            hitSound.Play();
        }
    }

    void TakeDamage(float damage, GameObject source) {
        float rnd = UnityEngine.Random.Range(0f, 1f);
        // evasion is a percentage; an evaded hit shows EVADE and skips reflection, the flash and
        // the hp loss.
        if (rnd <= this._stats.GetAdvancedStats("evasion") / 100f) {
            EventsManager.Trigger("spawn_text", "evade_text", this.transform.position, "EVADE");
            return;
        }

        // Reflection
        if (source.GetComponent<MonsterController>() != null) {
            // Applies only when the source is a monster. The amount is a percentage of the
            // incoming damage, and values below 1 are dropped: 10 damage at 6 reflect gives 0.6,
            // so nothing is reflected.
            float reflect_dmg = damage * this._stats.GetAdvancedStats("reflect") / 100f;
            if (reflect_dmg >= 1) {
                EventsManager.Trigger("spawn_text", "damage_text", source.transform.position, ((int)reflect_dmg).ToString());
                source.GetComponent<MonsterController>().TakeDamage(reflect_dmg, false);
            }
        }

        EventsManager.Trigger("spawn_text", "hero_damage_text", this.transform.position + new Vector3(0, 0.15f, 0), ((int)damage).ToString());

        // Update restores white after _restoreColorTime seconds; each new hit restarts that
        // countdown.
        gameObject.GetComponent<SpriteRenderer>().color = damaged_color;
        this._restoreColorTimer = this._restoreColorTime;

        // HP is changed directly in the advancedStats dictionary and clamped at 0; HeroDied fires
        // whenever a hit leaves it at or below 0.
        GetComponent<HeroAdvancedStats>().advancedStats["current_hp"] -= damage;
        if (GetComponent<HeroAdvancedStats>().advancedStats["current_hp"] <= 0) {
            GetComponent<HeroAdvancedStats>().advancedStats["current_hp"] = 0;
            EventsManager.Trigger("HeroDied");
        }
        EventsManager.Trigger("HeroHpUpdate");
    }

    // Update is called once per frame
    void Update() {
        // A value of -1 means no restore is pending, so the countdown runs only after a hit.
        if (this._restoreColorTimer != -1f) {
            this._restoreColorTimer -= Time.deltaTime;
            if (this._restoreColorTimer <= 0) {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
                this._restoreColorTimer = -1f;
            }
        }

        // The attack flags are cleared here because EndAttack returns early while the tornado
        // runs.
        if (this._tornado) {
            this._tornadoSkill.Update();
            if (this._tornadoSkill.isFinished()) {
                this._tornado = false;
                this._tornadoSkill.Stop();
                this._missed = false;
                this._attacking = false;
                this._attacked = false;
            }
        }

        if (this._invulnerability) {
            this._invulnerabilitySkill.Update();
            if (this._invulnerabilitySkill.isFinished()) {
                this._invulnerability = false;
                this._invulnerabilitySkill.Stop();
            }
        }

        // Clears the stats flag and requests a refresh, mirroring what the superpowerSkill handler
        // set.
        if (this._superpower) {
            this._superpowerSkill.Update();
            if (this._superpowerSkill.isFinished()) {
                this._stats.superpowerSkill = false;
                EventsManager.Trigger("updateherostats");

                this._superpower = false;
                this._superpowerSkill.Stop();
            }
        }
    }
}
