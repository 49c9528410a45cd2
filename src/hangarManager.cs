/*
 * Runs a hangar menu scene: it shows owned and equipped weapons on a drone, sells weapons and
 * armor, and sells stepwise upgrades, all against static state in gameManager (cash, acquiredGuns,
 * equipedGuns, equipedArmor and the props arrays). Start loads the gManager scene additively if
 * needed, waits briefly, builds the icons and drone models from gameManager, and hides shop icons
 * according to gameManager.onda. UI buttons call setWeaponInfo to pick an item into lastItem, then
 * the *Plus methods, buy and equip act on that item and refresh meters, value labels and the cash
 * label. The navigation coroutines change the string state, and Update slides the whole rig toward
 * a per-state offset and drives a flash fade. The podemos flag serialises those navigation calls.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviour for the hangar rig. Item indices are shared across the arrays below: 0–7 are
/// weapons with upgrade stats, 8–10 are armor, and 11–13 are bonus items with their own single
/// upgrade track.
/// </summary>
[Serializable]
public class hangarManager : MonoBehaviour
{
    /// <summary>
    /// Full-screen overlay whose material alpha Update fades in or out according to stateFlash.
    /// </summary>
    public Renderer flashMesh;
    /// <summary>
    /// Gate for the navigation coroutines. Each one runs only when it is true, clears it, and
    /// restores it after its wait. Start sets it true only after its 0.2 s delay, and exit never
    /// restores it.
    /// </summary>
    public bool podemos;
    /// <summary>
    /// Name of the current panel. Update compares it against fixed strings to choose the camera-rig
    /// offset, and any other value leaves the transform where it is.
    /// </summary>
    public string state = "init";
    /// <summary>
    /// Rig position captured in Start; all panel offsets in Update are relative to it.
    /// </summary>
    private Vector3 initPos;
    public Renderer droneRenderer;
    /// <summary>
    /// Mount points, one per drone slot, indexed the same as weaponsInDrone and
    /// gameManager.equipedGuns.
    /// </summary>
    public Transform[] positWeapons;
    /// <summary>
    /// Prefabs for weapons mounted on the drone, indexed by weapon id (arma).
    /// </summary>
    public GameObject[] weapons;
    /// <summary>
    /// Live weapon instances on the drone, six slots to match the six equipedGuns entries scanned
    /// in equip and updateEquipedGuns.
    /// </summary>
    public GameObject[] weaponsInDrone = new GameObject[6];
    /// <summary>
    /// Owned-item icons for indices 0–10, toggled by updateAcquiredGuns from acquiredGuns.
    /// </summary>
    public GameObject[] iconsAcquiredGuns;
    /// <summary>
    /// Per-slot icon quads; their texture is taken from iconsTexts by weapon id, and they are
    /// deactivated when the slot is empty.
    /// </summary>
    public GameObject[] iconsWeaponsInDrone;
    /// <summary>
    /// Six count labels, paired so that 0 and 3 show gun 1, 1 and 4 show gun 2, and 2 and 5 show
    /// gun 5, the only weapons that can be owned more than once.
    /// </summary>
    public TextMesh[] qtdWeaponsIcon;
    /// <summary>
    /// Icon textures indexed by weapon id.
    /// </summary>
    public Texture[] iconsTexts;
    /// <summary>
    /// Drone materials for armor 0–2, picked by arma − 8 in equip and by equipedArmor in
    /// updateEquipedGuns.
    /// </summary>
    public Material[] materialsArmor;
    /// <summary>
    /// Target drone slot chosen by setSlot; −1 means none chosen.
    /// </summary>
    public int slot = -1;
    /// <summary>
    /// Weapon id chosen by setArma; −1 means unequip when a slot is set.
    /// </summary>
    public int arma = -1;
    /// <summary>
    /// Shop item buttons indexed by item id; Start deactivates some according to gameManager.onda.
    /// </summary>
    public GameObject[] iconShopEquips;
    /// <summary>
    /// Info panels indexed by item id; setWeaponInfo shows exactly the one for lastItem.
    /// </summary>
    public GameObject[] infoGroups;
    /// <summary>
    /// Item currently shown in the shop. It starts at 0, and every upgrade, buy and label routine
    /// branches on it.
    /// </summary>
    private int lastItem;
    /// <summary>
    /// Flash fade mode: 1 fades the overlay in to alpha 1, 2 fades it out to alpha 0, and 0 is
    /// idle. Starting at 2 makes the scene fade in from the overlay.
    /// </summary>
    private int stateFlash = 2;
    public GameObject statsGroup;
    public GameObject specialGroup;
    public GameObject bonusGroup;
    public TextMesh stringSpecial;
    /// <summary>
    /// Five cost labels in the order damage, clip size, fire rate, reload, special, as filled by
    /// setUpdateCostsTexts.
    /// </summary>
    public TextMesh[] costs;
    /// <summary>
    /// Five stat labels in the same order as costs, written by updateValues as the current value
    /// followed by the per-level step.
    /// </summary>
    public TextMesh[] values;
    public TextMesh valueBonus;
    public TextMesh costBonus;
    public TextMesh xpValue;
    /// <summary>
    /// Each meter array holds five segments, one per upgrade level. updateMeters and
    /// bonusMeterUpdate switch the first n to matOn, and resetMeters switches all of them to
    /// matOff.
    /// </summary>
    public GameObject[] metersDamage;
    public GameObject[] metersClipSize;
    public GameObject[] metersFireRate;
    public GameObject[] metersReload;
    public GameObject[] metersSpecial;
    public GameObject[] metersBonus;
    /// <summary>
    /// matOn marks a bought level and matOff an empty one.
    /// </summary>
    public Material matOn;
    public Material matOff;
    /// <summary>
    /// Preview model of the selected item, destroyed and rebuilt on each setWeaponInfo call.
    /// </summary>
    public GameObject actualWeapon;
    /// <summary>
    /// Preview prefabs indexed by item id 0–10, spawned at displayWeaponPivot.
    /// </summary>
    public GameObject[] weaponsShop;
    public Transform displayWeaponPivot;

    /// <summary>
    /// Coroutine entry point. Unity runs it over several frames, so the UI refresh happens after
    /// the yield rather than on the first frame.
    /// </summary>
    public virtual IEnumerator Start()
    {
        // carregoume is a static flag, so the gManager scene is added only once per run even if
        // this scene is entered again.
        if (!gameManager.carregoume)
        {
            Application.LoadLevelAdditive("gManager");
            gameManager.carregoume = true;
        }
        // Taken before any state change so that the "init" state in Update holds the rig at its
        // starting point.
        initPos = transform.position;
        // Reading gameManager, building icons and enabling input all wait 0.2 s, so whatever the
        // additive load sets up is in place first.
        yield return new WaitForSeconds(0.2f);
        podemos = true;

        // acquired icons first, then the drone models and slot icons from equipedGuns and
        // equipedArmor, then the cash label.
        updateAcquiredGuns();
        updateEquipedGuns();
        updateXP();

        
        // A saved "gc" value of 1 skips all hiding, leaving every shop icon visible. Otherwise,
        // the lower onda is, the more icons are hidden.
        if (PlayerPrefs.GetInt("gc") != 1)
        {
            // At onda 24 or more nothing is hidden. The yield break only ends the coroutine, which
            // would end here anyway.
            if (gameManager.onda >= 24)
            {
                yield break;
            }
            else if (gameManager.onda >= 19)
            {
                // Each lower threshold hides a superset of the icons hidden by the one above. For
                // example, onda 5 takes the ">= 4" branch and hides 3–7 and 9–13, leaving items 0,
                // 1, 2 and 8 visible.
                iconShopEquips[7].SetActiveRecursively(false);
            } 
            else if (gameManager.onda >= 16)
            {
                // onda 16–18 hides items 6, 7 and 10.
                iconShopEquips[6].SetActiveRecursively(false);
                iconShopEquips[7].SetActiveRecursively(false);
                iconShopEquips[10].SetActiveRecursively(false);
            } 
            else if (gameManager.onda >= 12)
            {
                iconShopEquips[5].SetActiveRecursively(false);
                iconShopEquips[6].SetActiveRecursively(false);
                iconShopEquips[7].SetActiveRecursively(false);
                iconShopEquips[10].SetActiveRecursively(false);
                iconShopEquips[13].SetActiveRecursively(false);
            } 
            else if (gameManager.onda >= 7)
            {
                iconShopEquips[4].SetActiveRecursively(false);
                iconShopEquips[5].SetActiveRecursively(false);
                iconShopEquips[6].SetActiveRecursively(false);
                iconShopEquips[7].SetActiveRecursively(false);
                iconShopEquips[10].SetActiveRecursively(false);
                iconShopEquips[12].SetActiveRecursively(false);
                iconShopEquips[13].SetActiveRecursively(false);
            } 
            else if (gameManager.onda >= 4)
            {
                // onda 4–6. Index 8 is never hidden by any branch, and 0 is never hidden either.
                iconShopEquips[3].SetActiveRecursively(false);
                iconShopEquips[4].SetActiveRecursively(false);
                iconShopEquips[5].SetActiveRecursively(false);
                iconShopEquips[6].SetActiveRecursively(false);
                iconShopEquips[7].SetActiveRecursively(false);
                iconShopEquips[9].SetActiveRecursively(false);
                iconShopEquips[10].SetActiveRecursively(false);
                iconShopEquips[11].SetActiveRecursively(false);
                iconShopEquips[12].SetActiveRecursively(false);
                iconShopEquips[13].SetActiveRecursively(false);
            } 
            else if (gameManager.onda >= 1)
            {
                iconShopEquips[2].SetActiveRecursively(false);
                iconShopEquips[3].SetActiveRecursively(false);
                iconShopEquips[4].SetActiveRecursively(false);
                iconShopEquips[5].SetActiveRecursively(false);
                iconShopEquips[6].SetActiveRecursively(false);
                iconShopEquips[7].SetActiveRecursively(false);
                iconShopEquips[9].SetActiveRecursively(false);
                iconShopEquips[10].SetActiveRecursively(false);
                iconShopEquips[11].SetActiveRecursively(false);
                iconShopEquips[12].SetActiveRecursively(false);
                iconShopEquips[13].SetActiveRecursively(false);
            } 
            else if (gameManager.onda >= 0)
            {
                // onda 0 also hides item 1, leaving only 0 and 8. A negative onda matches no
                // branch, so nothing is hidden.
                iconShopEquips[1].SetActiveRecursively(false);
                iconShopEquips[2].SetActiveRecursively(false);
                iconShopEquips[3].SetActiveRecursively(false);
                iconShopEquips[4].SetActiveRecursively(false);
                iconShopEquips[5].SetActiveRecursively(false);
                iconShopEquips[6].SetActiveRecursively(false);
                iconShopEquips[7].SetActiveRecursively(false);
                iconShopEquips[9].SetActiveRecursively(false);
                iconShopEquips[10].SetActiveRecursively(false);
                iconShopEquips[11].SetActiveRecursively(false);
                iconShopEquips[12].SetActiveRecursively(false);
                iconShopEquips[13].SetActiveRecursively(false);
            }

        }
    }

    /// <summary>
    /// Runs every frame: first the overlay fade, then the rig slide toward the target for the
    /// current state.
    /// </summary>
    public virtual void Update()
    {
        // Alpha moves by Time.deltaTime per frame, so a full fade from 0 to 1 or back takes about
        // one second regardless of frame rate.
        if (stateFlash == 1)
        {
            if (flashMesh.material.color.a < 1)
            {
                var c = flashMesh.material.color;
                // Color is a struct, so it is copied, edited and written back; assigning to
                // material.color.a directly would not compile.
                c.a += Time.deltaTime;
                flashMesh.material.color = c;
            }
            else
            {
                // Clamps the overshoot to exactly 1 and stops the fade so later frames do nothing.
                var c = flashMesh.material.color;
                c.a = 1;
                flashMesh.material.color = c;
                stateFlash = 0;
            }
        }
        else
        {
            if (stateFlash == 2)
            {
                if (flashMesh.material.color.a > 0)
                {
                    var c = flashMesh.material.color;
                    c.a -= Time.deltaTime;
                    flashMesh.material.color = c;
                }
                else
                {
                    // Same clamp at 0 for the fade-out.
                    var c = flashMesh.material.color;
                    c.a = 0;
                    flashMesh.material.color = c;
                    stateFlash = 0;
                }
            }
        }

        if (state == "init")
        {
            // Lerp with t = 5·deltaTime closes a fixed fraction of the remaining gap each frame,
            // so the motion eases out. At 60 fps about 8% of the gap is covered per frame, and the
            // rig approaches the target without landing exactly on it.
            transform.position = Vector3.Lerp(transform.position, initPos, (5 * Time.deltaTime));
        }
        else if (state == "shop")
        {
            // "shop" uses the same spot as "init"; the zero vector adds nothing.
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(0, 0, 0), (5 * Time.deltaTime));
        }
        else if (state == "equipment")
        {
            // Panels sit on an 8-unit grid. Equipment is one step to −x, and each help page is a
            // further step along x on the row at y = −8.
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-8, 0, 0), (5 * Time.deltaTime));
        }
        else if (state == "helpEquipment")
        {
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-8, -8, 0), (5 * Time.deltaTime));
        }
        else if (state == "helpEquipment2")
        {
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-16, -8, 0), (5 * Time.deltaTime));
        }
        else if (state == "helpEquipment3")
        {
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(-24, -8, 0), (5 * Time.deltaTime));
        }
        else if (state == "helpShop")
        {
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(0, -8, 0), (5 * Time.deltaTime));
        }
        else if (state == "helpShop2")
        {
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(8, -8, 0), (5 * Time.deltaTime));
        }
        else if (state == "helpShop3")
        {
            transform.position = Vector3.Lerp(transform.position, initPos + new Vector3(16, -8, 0), (5 * Time.deltaTime));
        }
    }

    /// <summary>
    /// Buys one damage level (props index 0) for the item in lastItem. Each weapon 0–7 has its own
    /// props array and price, and levels are capped at 5, matching the five meter segments.
    /// </summary>
    public virtual void damagePlus()
    {
        // Items outside 0–7 match no branch, so the call only refreshes labels.
        if (lastItem == 0)
        {
            if (gameManager.propsBC[0] < 5)
            {
                // A level is bought only when cash covers the full price; otherwise nothing
                // changes and no message is shown. For example, with cash 250 and propsBC[0] = 2,
                // nothing changes, and with cash 300 it becomes 3 and cash becomes 0.
                if (gameManager.cash >= 300)
                {
                    // Prices here must match the strings in updateCosts, because the labels and
                    // the deductions are kept separately.
                    gameManager.propsBC[0]++;
                    gameManager.cash -= 300;
                }
            }
        }
        else if (lastItem == 1)
        {
            if (gameManager.propsSMG[0] < 5)
            {
                if (gameManager.cash >= 500)
                {
                    gameManager.propsSMG[0]++;
                    gameManager.cash -= 500;
                }
            }
        }
        else if (lastItem == 2)
        {
            if (gameManager.propsShotgun[0] < 5)
            {
                if (gameManager.cash >= 1200)
                {
                    gameManager.propsShotgun[0]++;
                    gameManager.cash -= 1200;
                }
            }
        }
        else if (lastItem == 3)
        {
            if (gameManager.propsSC[0] < 5)
            {
                if (gameManager.cash >= 3000)
                {
                    gameManager.propsSC[0]++;
                    gameManager.cash -= 3000;
                }
            }
        }
        else if (lastItem == 4)
        {
            if (gameManager.propsRL[0] < 5)
            {
                if (gameManager.cash >= 4000)
                {
                    gameManager.propsRL[0]++;
                    gameManager.cash -= 4000;
                }
            }
        }
        else if (lastItem == 5)
        {
            if (gameManager.propsLaser[0] < 5)
            {
                if (gameManager.cash >= 5000)
                {
                    gameManager.propsLaser[0]++;
                    gameManager.cash -= 5000;
                }
            }
        }
        else if (lastItem == 6)
        {
            if (gameManager.propsTL[0] < 5)
            {
                if (gameManager.cash >= 10000)
                {
                    gameManager.propsTL[0]++;
                    gameManager.cash -= 10000;
                }
            }
        }
        else if (lastItem == 7)
        {
            if (gameManager.propsRbemp[0] < 5)
            {
                if (gameManager.cash >= 20000)
                {
                    gameManager.propsRbemp[0]++;
                    gameManager.cash -= 20000;
                }
            }
        }

        // Meters are only switched on here, without resetMeters; a level count can only grow, so
        // no segment needs switching off.
        updateMeters();
        updateValues();
        updateXP();
    }

    /// <summary>
    /// Buys one clip-size level (props index 1), with the same cap of 5 and the same cash check as
    /// damagePlus.
    /// </summary>
    public virtual void clipSizePlus()
    {
        if (lastItem == 0)
        {
            if (gameManager.propsBC[1] < 5)
            {
                if (gameManager.cash >= 500)
                {
                    gameManager.propsBC[1]++;
                    gameManager.cash -= 500;
                }
            }
        }
        else if (lastItem == 1)
        {
            if (gameManager.propsSMG[1] < 5)
            {
                if (gameManager.cash >= 1000)
                {
                    gameManager.propsSMG[1]++;
                    gameManager.cash -= 1000;
                }
            }
        }
        else if (lastItem == 2)
        {
            if (gameManager.propsShotgun[1] < 5)
            {
                if (gameManager.cash >= 1000)
                {
                    gameManager.propsShotgun[1]++;
                    gameManager.cash -= 1000;
                }
            }
        }
        else if (lastItem == 3)
        {
            if (gameManager.propsSC[1] < 5)
            {
                if (gameManager.cash >= 2500)
                {
                    gameManager.propsSC[1]++;
                    gameManager.cash -= 2500;
                }
            }
        }
        else if (lastItem == 4)
        {
            if (gameManager.propsRL[1] < 5)
            {
                if (gameManager.cash >= 5000)
                {
                    gameManager.propsRL[1]++;
                    gameManager.cash -= 5000;
                }
            }
        }
        else if (lastItem == 5)
        {
            if (gameManager.propsLaser[1] < 5)
            {
                if (gameManager.cash >= 5000)
                {
                    gameManager.propsLaser[1]++;
                    gameManager.cash -= 5000;
                }
            }
        }
        else if (lastItem == 6)
        {
            if (gameManager.propsTL[1] < 5)
            {
                if (gameManager.cash >= 12000)
                {
                    gameManager.propsTL[1]++;
                    gameManager.cash -= 12000;
                }
            }
        }
        else if (lastItem == 7)
        {
            if (gameManager.propsRbemp[1] < 5)
            {
                if (gameManager.cash >= 30000)
                {
                    gameManager.propsRbemp[1]++;
                    gameManager.cash -= 30000;
                }
            }
        }

        updateMeters();
        updateValues();
        updateXP();
    }

    /// <summary>
    /// Buys one fire-rate level (props index 2). updateValues shows this stat decreasing as levels
    /// rise.
    /// </summary>
    public virtual void fireRatePlus()
    {
        if (lastItem == 0)
        {
            if (gameManager.propsBC[2] < 5)
            {
                if (gameManager.cash >= 500)
                {
                    gameManager.propsBC[2]++;
                    gameManager.cash -= 500;
                }
            }
        }
        else if (lastItem == 1)
        {
            if (gameManager.propsSMG[2] < 5)
            {
                if (gameManager.cash >= 1500)
                {
                    gameManager.propsSMG[2]++;
                    gameManager.cash -= 1500;
                }
            }
        }
        else if (lastItem == 2)
        {
            if (gameManager.propsShotgun[2] < 5)
            {
                if (gameManager.cash >= 1000)
                {
                    gameManager.propsShotgun[2]++;
                    gameManager.cash -= 1000;
                }
            }
        }
        else if (lastItem == 3)
        {
            if (gameManager.propsSC[2] < 5)
            {
                if (gameManager.cash >= 2000)
                {
                    gameManager.propsSC[2]++;
                    gameManager.cash -= 2000;
                }
            }
        }
        else if (lastItem == 4)
        {
            if (gameManager.propsRL[2] < 5)
            {
                if (gameManager.cash >= 5000)
                {
                    gameManager.propsRL[2]++;
                    gameManager.cash -= 5000;
                }
            }
        }
        else if (lastItem == 5)
        {
            if (gameManager.propsLaser[2] < 5)
            {
                if (gameManager.cash >= 6000)
                {
                    gameManager.propsLaser[2]++;
                    gameManager.cash -= 6000;
                }
            }
        }
        else if (lastItem == 6)
        {
            if (gameManager.propsTL[2] < 5)
            {
                if (gameManager.cash >= 15000)
                {
                    gameManager.propsTL[2]++;
                    gameManager.cash -= 15000;
                }
            }
        }
        else if (lastItem == 7)
        {
            if (gameManager.propsRbemp[2] < 5)
            {
                if (gameManager.cash >= 10000)
                {
                    gameManager.propsRbemp[2]++;
                    gameManager.cash -= 10000;
                }
            }
        }

        updateMeters();
        updateValues();
        updateXP();
    }

    /// <summary>
    /// Buys one reload level (props index 3).
    /// </summary>
    public virtual void reloadPlus()
    {
        if (lastItem == 0)
        {
            if (gameManager.propsBC[3] < 5)
            {
                if (gameManager.cash >= 600)
                {
                    gameManager.propsBC[3]++;
                    gameManager.cash -= 600;
                }
            }
        }
        else if (lastItem == 1)
        {
            if (gameManager.propsSMG[3] < 5)
            {
                if (gameManager.cash >= 1000)
                {
                    gameManager.propsSMG[3]++;
                    gameManager.cash -= 1000;
                }
            }
        }
        else if (lastItem == 2)
        {
            if (gameManager.propsShotgun[3] < 5)
            {
                if (gameManager.cash >= 1500)
                {
                    gameManager.propsShotgun[3]++;
                    gameManager.cash -= 1500;
                }
            }
        }
        else if (lastItem == 3)
        {
            if (gameManager.propsSC[3] < 5)
            {
                if (gameManager.cash >= 2000)
                {
                    gameManager.propsSC[3]++;
                    gameManager.cash -= 2000;
                }
            }
        }
        else if (lastItem == 4)
        {
            if (gameManager.propsRL[3] < 5)
            {
                if (gameManager.cash >= 6000)
                {
                    gameManager.propsRL[3]++;
                    gameManager.cash -= 6000;
                }
            }
        }
        else if (lastItem == 5)
        {
            if (gameManager.propsLaser[3] < 5)
            {
                if (gameManager.cash >= 4000)
                {
                    gameManager.propsLaser[3]++;
                    gameManager.cash -= 4000;
                }
            }
        }
        else if (lastItem == 6)
        {
            if (gameManager.propsTL[3] < 5)
            {
                if (gameManager.cash >= 7000)
                {
                    gameManager.propsTL[3]++;
                    gameManager.cash -= 7000;
                }
            }
        }
        else if (lastItem == 7)
        {
            if (gameManager.propsRbemp[3] < 5)
            {
                if (gameManager.cash >= 25000)
                {
                    gameManager.propsRbemp[3]++;
                    gameManager.cash -= 25000;
                }
            }
        }

        updateMeters();
        updateValues();
        updateXP();
    }

    /// <summary>
    /// Buys one special level (props index 4). Only items 2, 4, 5, 6 and 7 have a special stat,
    /// matching the items for which setWeaponInfo shows specialGroup.
    /// </summary>
    public virtual void specialPlus()
    {
        // Items 0, 1 and 3 have no branch, so their special level stays 0 and their cost label
        // reads "0xp".
        if (lastItem == 2)
        {
            if (gameManager.propsShotgun[4] < 5)
            {
                if (gameManager.cash >= 3000)
                {
                    gameManager.propsShotgun[4]++;
                    gameManager.cash -= 3000;
                }
            }
        }
        else if (lastItem == 4)
        {
            if (gameManager.propsRL[4] < 5)
            {
                if (gameManager.cash >= 4000)
                {
                    gameManager.propsRL[4]++;
                    gameManager.cash -= 4000;
                }
            }
        }
        else if (lastItem == 5)
        {
            if (gameManager.propsLaser[4] < 5)
            {
                if (gameManager.cash >= 7000)
                {
                    gameManager.propsLaser[4]++;
                    gameManager.cash -= 7000;
                }
            }
        }
        else if (lastItem == 6)
        {
            if (gameManager.propsTL[4] < 5)
            {
                if (gameManager.cash >= 20000)
                {
                    gameManager.propsTL[4]++;
                    gameManager.cash -= 20000;
                }
            }
        }
        else if (lastItem == 7)
        {
            if (gameManager.propsRbemp[4] < 5)
            {
                if (gameManager.cash >= 10000)
                {
                    gameManager.propsRbemp[4]++;
                    gameManager.cash -= 10000;
                }
            }
        }

        updateMeters();
        updateValues();
        updateXP();
    }

    /// <summary>
    /// Buys one level of a bonus item. Items 11, 12 and 13 map to propsBonus[0], [1] and [2],
    /// capped at 5 and priced to match bonusCostUpdate.
    /// </summary>
    public virtual void bonusPlus()
    {
        if (lastItem == 11)
        {
            if (gameManager.propsBonus[0] < 5)
            {
                if (gameManager.cash >= 1000)
                {
                    gameManager.propsBonus[0]++;
                    gameManager.cash -= 1000;
                }
            }
        }
        else if (lastItem == 12)
        {
            if (gameManager.propsBonus[1] < 5)
            {
                if (gameManager.cash >= 1500)
                {
                    gameManager.propsBonus[1]++;
                    gameManager.cash -= 1500;
                }
            }
        }
        else if (lastItem == 13)
        {
            if (gameManager.propsBonus[2] < 5)
            {
                if (gameManager.cash >= 3000)
                {
                    gameManager.propsBonus[2]++;
                    gameManager.cash -= 3000;
                }
            }
        }

        // Uses the bonus meter instead of updateMeters, because updateMeters has no source array
        // for items 11–13.
        bonusMeterUpdate();
        updateValues();
        updateXP();
    }

    /// <summary>
    /// Purchases the item in lastItem. Items 1, 2 and 5 can be owned up to 4 times, and 3, 4, 6, 7,
    /// 9 and 10 only once. Items 0 and 8 and the bonus items have no branch, so buying them changes
    /// nothing.
    /// </summary>
    public virtual void buy()
    {
        // Copied once, so every branch and acquiredGuns index refers to the same item.
        int item = lastItem;
        if (item == 1)
        {
            if (gameManager.cash >= 1000)
            {
                // The ownership cap is checked after the cash check; either failing leaves cash
                // and counts unchanged.
                if (gameManager.acquiredGuns[item] < 4)
                {
                    gameManager.cash -= 1000;
                    gameManager.acquiredGuns[item]++;
                    // Both labels for gun 1 are written, keeping them in step with the pairing
                    // used by updateAcquiredGuns.
                    qtdWeaponsIcon[0].text = gameManager.acquiredGuns[item].ToString();
                    qtdWeaponsIcon[3].text = gameManager.acquiredGuns[item].ToString();
                }
            }
        }
        else if (item == 2)
        {
            if (gameManager.cash >= 2000)
            {
                if (gameManager.acquiredGuns[item] < 4)
                {
                    gameManager.cash -= 2000;
                    gameManager.acquiredGuns[item]++;
                    qtdWeaponsIcon[1].text = gameManager.acquiredGuns[item].ToString();
                    qtdWeaponsIcon[4].text = gameManager.acquiredGuns[item].ToString();
                }
            }
        }
        else if (item == 3)
        {
            if (gameManager.cash >= 5000)
            {
                // Single-copy items stop at a count of 1, so a second buy is refused.
                if (gameManager.acquiredGuns[item] < 1)
                {
                    gameManager.cash -= 5000;
                    gameManager.acquiredGuns[item]++;
                }
            }
        }
        else if (item == 4)
        {
            if (gameManager.cash >= 10000)
            {
                if (gameManager.acquiredGuns[item] < 1)
                {
                    gameManager.cash -= 10000;
                    gameManager.acquiredGuns[item]++;
                }
            }
        }
        else if (item == 5)
        {
            if (gameManager.cash >= 7000)
            {
                if (gameManager.acquiredGuns[item] < 4)
                {
                    gameManager.cash -= 7000;
                    gameManager.acquiredGuns[item]++;
                    qtdWeaponsIcon[2].text = gameManager.acquiredGuns[item].ToString();
                    qtdWeaponsIcon[5].text = gameManager.acquiredGuns[item].ToString();
                }
            }
        }
        else if (item == 6)
        {
            if (gameManager.cash >= 20000)
            {
                if (gameManager.acquiredGuns[item] < 1)
                {
                    gameManager.cash -= 20000;
                    gameManager.acquiredGuns[item]++;
                }
            }
        }
        else if (item == 7)
        {
            if (gameManager.cash >= 50000)
            {
                if (gameManager.acquiredGuns[item] < 1)
                {
                    gameManager.cash -= 50000;
                    gameManager.acquiredGuns[item]++;
                }
            }
        }
        else if (item == 9)
        {
            if (gameManager.cash >= 5000)
            {
                if (gameManager.acquiredGuns[item] < 1)
                {
                    gameManager.cash -= 5000;
                    gameManager.acquiredGuns[item]++;
                }
            }
        }
        else if (item == 10)
        {
            if (gameManager.cash >= 10000)
            {
                if (gameManager.acquiredGuns[item] < 1)
                {
                    gameManager.cash -= 10000;
                    gameManager.acquiredGuns[item]++;
                }
            }
        }

        // Refreshes the owned icons and cash label. Calling setWeaponInfo again then shows the
        // stats panel, which appears only once the item is owned.
        updateAcquiredGuns();
        updateXP();
        setWeaponInfo(lastItem);
        // Checks indices 0–10. Because 0 and 8 cannot be bought here, this passes only if
        // gameManager already holds them as nonzero.
        bool allAcquired = true;
        int k = 0;
        while (k < 11)
        {
            if (gameManager.acquiredGuns[k] == 0)
            {
                allAcquired = false;
            }

            k++;
        }

        // Sent through Application.ExternalCall to the hosting page's JavaScript. Once everything
        // is owned, every later buy call sends it again.
        if (allAcquired)
        {
            Application.ExternalCall("kongregate.stats.submit", "WeaponMaster", 1);
        }
    }

    /// <summary>
    /// The cash label shows the raw gameManager.cash integer. Every method that spends cash calls
    /// this afterwards.
    /// </summary>
    public virtual void updateXP()
    {
        xpValue.text = gameManager.cash.ToString();
    }

    /// <summary>
    /// Selects an item for display, or clears the display when item is −1. It swaps the preview
    /// model, switches the info panel, sets which stat groups are visible, and refreshes meters,
    /// costs and values for the new lastItem.
    /// </summary>
    public virtual void setWeaponInfo(int item)
    {
        if (item != -1)
        {
            // The previous preview is destroyed before a new one is made, so at most one exists.
            // Destroying a null reference on the first call is harmless in Unity.
            UnityEngine.Object.Destroy(actualWeapon);
            // Items 11 and up have no preview prefab, so none is spawned and the display stays
            // empty.
            if (item < 11)
            {
                actualWeapon = Instantiate(weaponsShop[item], displayWeaponPivot.position, displayWeaponPivot.rotation) as GameObject;
                actualWeapon.transform.parent = displayWeaponPivot;
                actualWeapon.transform.localScale = new Vector3(1, 1, 1);
            }

            // Hides the panel of the previous item. This must happen before lastItem is
            // overwritten, or the old panel would stay visible.
            infoGroups[lastItem].SetActiveRecursively(false);
            bonusGroup.SetActiveRecursively(false);
            lastItem = item;
            infoGroups[item].SetActiveRecursively(true);
            // The stats panel appears only for owned items.
            if (lastItem < 11)
            {
                if (gameManager.acquiredGuns[lastItem] > 0)
                {
                    statsGroup.SetActiveRecursively(true);
                }
            }

            // lastItem now equals item. This hides stats and special for armor and bonus items
            // (8+) and for unowned items, overriding the line above.
            if (item >= 8 || gameManager.acquiredGuns[lastItem] == 0)
            {
                statsGroup.SetActiveRecursively(false);
                specialGroup.SetActiveRecursively(false);
            }

            // resetMeters must come first because updateMeters and bonusMeterUpdate only turn
            // segments on. Without it, meters from the previous item would stay lit.
            resetMeters();
            updateMeters();
            updateCosts();
            updateValues();
            // Bonus items show their own group, meter and cost in place of the stat panel.
            if (item >= 11)
            {
                bonusGroup.SetActiveRecursively(true);
                bonusMeterUpdate();
                bonusCostUpdate();
            }

            // Chooses the special-stat caption: item 2 gets one, items 4 and 7 share another, and
            // items 5 and 6 share a third. Any other owned weapon, or any unowned item, hides the
            // group.
            if (lastItem < 11 && gameManager.acquiredGuns[lastItem] > 0)
            {
                if (item == 2)
                {
                    specialGroup.SetActiveRecursively(true);
                    stringSpecial.text = "Bullets fired.";
                }
                else
                {
                    if (item == 4 || item == 7)
                    {
                        specialGroup.SetActiveRecursively(true);
                        stringSpecial.text = "Blast radius.";
                    }
                    else
                    {
                        if (item == 5 || item == 6)
                        {
                            specialGroup.SetActiveRecursively(true);
                            stringSpecial.text = "Laser size.";
                        }
                        else
                        {
                            specialGroup.SetActiveRecursively(false);
                        }
                    }
                }
            }
            else
            {
                specialGroup.SetActiveRecursively(false);
            }
        }
        else
        {
            // With no selection, every panel and the preview are cleared. lastItem keeps its old
            // value.
            infoGroups[lastItem].SetActiveRecursively(false);
            statsGroup.SetActiveRecursively(false);
            specialGroup.SetActiveRecursively(false);
            bonusGroup.SetActiveRecursively(false);
            UnityEngine.Object.Destroy(actualWeapon);
        }
    }

    /// <summary>
    /// Sets the bonus cost label for items 11–13. The prices must match bonusPlus; other items
    /// leave the label unchanged.
    /// </summary>
    public virtual void bonusCostUpdate()
    {
        if (lastItem == 11)
        {
            costBonus.text = "1000xp";
        }
        else if (lastItem == 12)
        {
            costBonus.text = "1500xp";
        }
        else if (lastItem == 13)
        {
            costBonus.text = "3000xp";
        }
    }

    /// <summary>
    /// Lights the bonus meter for the selected bonus item. It relies on resetMeters having cleared
    /// it, since it never turns segments off.
    /// </summary>
    public virtual void bonusMeterUpdate()
    {
        // Maps item 11→0, 12→1, 13→2 into propsBonus. Any other lastItem falls back to index 0.
        int guia = 0;
        if (lastItem == 11)
        {
            guia = 0;
        }
        else if (lastItem == 12)
        {
            guia = 1;
        }
        else if (lastItem == 13)
        {
            guia = 2;
        }

        int k = 0;
        // For example, propsBonus[1] = 2 with lastItem 12 lights metersBonus[0] and [1].
        while (k < 5)
        {
            if (k < gameManager.propsBonus[guia])
            {
                metersBonus[k].renderer.material = matOn;
            }

            k++;
        }
    }

    /// <summary>
    /// Turns all five segments of every meter row, including the bonus row, to matOff.
    /// </summary>
    public virtual void resetMeters()
    {
        int k = 0;
        while (k < 5)
        {
            metersDamage[k].renderer.material = matOff;
            metersClipSize[k].renderer.material = matOff;
            metersFireRate[k].renderer.material = matOff;
            metersReload[k].renderer.material = matOff;
            metersSpecial[k].renderer.material = matOff;
            metersBonus[k].renderer.material = matOff;
            k++;
        }
    }

    /// <summary>
    /// Writes the current stat and its per-level step for lastItem. Each value is base + step ×
    /// level. For example, propsBC[0] = 3 gives 10 + 2·3 = 16 and the label "16 /2".
    /// </summary>
    public virtual void updateValues()
    {
        if (lastItem == 0)
        {
            // The arithmetic runs left to right before the string is appended, so the number is
            // summed first and then concatenated with the suffix.
            values[0].text = 10 + 2 * gameManager.propsBC[0] + " /2";
            values[1].text = 10 + 2 * gameManager.propsBC[1] + " /2";
            // Fire rate and reload go down per level. propsBC[2] = 2 gives 0.5 − 0.1 = 0.4 (float
            // output may show rounding digits).
            values[2].text = 0.5f - 0.05f * gameManager.propsBC[2] + " /.05";
            values[3].text = 3 - 0.2f * gameManager.propsBC[3] + " /.2";
        }
        else if (lastItem == 1)
        {
            values[0].text = 8 + 2 * gameManager.propsSMG[0] + " /2";
            values[1].text = 40 + 4 * gameManager.propsSMG[1] + " /4";
            values[2].text = 0.1f - 0.01f * gameManager.propsSMG[2] + " /.01";
            values[3].text = 3 - 0.2f * gameManager.propsSMG[3] + " /.2";
        }
        else if (lastItem == 2)
        {
            // For items 2, 5 and 6, damage is multiplied by the special level. With
            // propsShotgun[0] = 2 and [4] = 1, the label shows (10 + 2)·(4 + 1) = 60.
            values[0].text = (10 + gameManager.propsShotgun[0]) * (4 + gameManager.propsShotgun[4]) + " /1";
            values[1].text = 8 + gameManager.propsShotgun[1] + " /1";
            values[2].text = 1 - 0.1f * gameManager.propsShotgun[2] + " /.1";
            values[3].text = 4 - 0.2f * gameManager.propsShotgun[3] + " /.2";
            values[4].text = 4 + gameManager.propsShotgun[4] + " /1";
        }
        else if (lastItem == 3)
        {
            values[0].text = 100 + 10 * gameManager.propsSC[0] + " /10";
            values[1].text = 10 + 3 * gameManager.propsSC[1] + " /3";
            values[2].text = 0.5f - 0.05f * gameManager.propsSC[2] + " /.05";
            values[3].text = 4 - 0.4f * gameManager.propsSC[3] + " /.4";
        }
        else if (lastItem == 4)
        {
            values[0].text = 600 + 40 * gameManager.propsRL[0] + " /40";
            values[1].text = 6 + gameManager.propsRL[1] + " /1";
            values[2].text = 0.5f - 0.05f * gameManager.propsRL[2] + " /.05";
            values[3].text = 8 - 0.6f * gameManager.propsRL[3] + " /.6";
            values[4].text = 2 + 0.4f * gameManager.propsRL[4] + " /.4";
        }
        else if (lastItem == 5)
        {
            // Laser damage uses (30 + level) × (1 + special), so special levels scale damage as
            // well as size.
            values[0].text = (30 + gameManager.propsLaser[0]) * (1 + gameManager.propsLaser[4]) + " /1";
            values[1].text = 30 + 6 * gameManager.propsLaser[1] + " /6";
            values[2].text = 0.5f - 0.04f * gameManager.propsLaser[2] + " /.04";
            values[3].text = 4 - 0.4f * gameManager.propsLaser[3] + " /.4";
            values[4].text = 1 + gameManager.propsLaser[4] + " /1";
        }
        else if (lastItem == 6)
        {
            values[0].text = (50 + gameManager.propsTL[0]) * (1 + gameManager.propsTL[4]) + " /1";
            values[1].text = 40 + 8 * gameManager.propsTL[1] + " /8";
            values[2].text = 0.3f - 0.04f * gameManager.propsTL[2] + " /.04";
            values[3].text = 4 - 0.4f * gameManager.propsTL[3] + " /.4";
            values[4].text = 1 + gameManager.propsTL[4] + " /1";
        }
        else if (lastItem == 7)
        {
            // Values for this item use larger bases and steps. Reload at level 5 is 30 − 10 = 20.
            values[0].text = 10000 + 1000 * gameManager.propsRbemp[0] + " /1000";
            values[1].text = 1 + gameManager.propsRbemp[1] + " /1";
            values[2].text = 10 - (1 * gameManager.propsRbemp[2]) + " /1";
            values[3].text = 30 - (2 * gameManager.propsRbemp[3]) + " /2";
            values[4].text = 10 + 2 * gameManager.propsRbemp[4] + " /2";
        }
        else if (lastItem == 11)
        {
            // Bonus items write only to valueBonus; the five stat labels keep whatever they last
            // showed.
            valueBonus.text = 4 + 0.4f * gameManager.propsBonus[0] + " /.4";
        }
        else if (lastItem == 12)
        {
            valueBonus.text = 100 + 10 * gameManager.propsBonus[1] + " /10";
        }
        else if (lastItem == 13)
        {
            valueBonus.text = 3 + gameManager.propsBonus[2] + " /1";
        }
    }

    /// <summary>
    /// Sets the five cost labels for weapons 0–7; these must match the prices in the *Plus methods.
    /// "0xp" marks items with no special upgrade. Other items leave the labels unchanged.
    /// </summary>
    public virtual void updateCosts()
    {
        if (lastItem == 0)
        {
            setUpdateCostsTexts("300xp", "500xp", "500xp", "600xp", "0xp");
        }
        else if (lastItem == 1)
        {
            setUpdateCostsTexts("500xp", "1000xp", "1500xp", "1000xp", "0xp");
        }
        else if (lastItem == 2)
        {
            setUpdateCostsTexts("1200xp", "1000xp", "1000xp", "1500xp", "3000xp");
        }
        else if (lastItem == 3)
        {
            setUpdateCostsTexts("3000xp", "2500xp", "2000xp", "2000xp", "0xp");
        }
        else if (lastItem == 4)
        {
            setUpdateCostsTexts("4000xp", "5000xp", "5000xp", "6000xp", "4000xp");
        }
        else if (lastItem == 5)
        {
            setUpdateCostsTexts("5000xp", "5000xp", "6000xp", "4000xp", "7000xp");
        }
        else if (lastItem == 6)
        {
            setUpdateCostsTexts("10000xp", "12000xp", "15000xp", "7000xp", "20000xp");
        }
        else if (lastItem == 7)
        {
            setUpdateCostsTexts("20000xp", "30000xp", "10000xp", "25000xp", "10000xp");
        }
    }

    /// <summary>
    /// Writes the labels in the fixed order damage, clip size, fire rate, reload, special, so costs
    /// must have at least five entries.
    /// </summary>
    public virtual void setUpdateCostsTexts(string damage, string clipsize, string firerate, string reload, string specia)
    {
        costs[0].text = damage;
        costs[1].text = clipsize;
        costs[2].text = firerate;
        costs[3].text = reload;
        costs[4].text = specia;
    }

    /// <summary>
    /// Copies the five levels of the selected weapon's props array and lights that many segments in
    /// each meter row.
    /// </summary>
    public virtual void updateMeters()
    {
        // Starts at all zeros, so items 8–13 light nothing.
        int[] progArray = new int[5];
        int i = 0;

        if (lastItem == 0)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsBC[i];
            }
        }
        else if (lastItem == 1)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsSMG[i];
            }
        }
        else if (lastItem == 2)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsShotgun[i];
            }
        }
        else if (lastItem == 3)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsSC[i];
            }
        }
        else if (lastItem == 4)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsRL[i];
            }
        }
        else if (lastItem == 5)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsLaser[i];
            }
        }
        else if (lastItem == 6)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsTL[i];
            }
        }
        else if (lastItem == 7)
        {
            for (i = 0; i < 5; i++)
            {
                progArray[i] = gameManager.propsRbemp[i];
            }
        }

        // Segment i is lit when i < level. For example, a level of 3 lights indices 0–2, and a
        // level of 5 lights all five.
        i = 0;
        while (i < 5)
        {
            if (i < progArray[0])
            {
                metersDamage[i].renderer.material = matOn;
            }

            if (i < progArray[1])
            {
                metersClipSize[i].renderer.material = matOn;
            }

            if (i < progArray[2])
            {
                metersFireRate[i].renderer.material = matOn;
            }

            if (i < progArray[3])
            {
                metersReload[i].renderer.material = matOn;
            }

            if (i < progArray[4])
            {
                metersSpecial[i].renderer.material = matOn;
            }

            i++;
        }
    }

    /// <summary>
    /// UI hook that stores the slot to be used by the next equip call.
    /// </summary>
    public virtual void setSlot(int i)
    {
        slot = i;
    }

    /// <summary>
    /// UI hook that stores the weapon id to be used by the next equip call.
    /// </summary>
    public virtual void setArma(int i)
    {
        arma = i;
    }

    /// <summary>
    /// Equips arma into slot, or clears slot when arma is −1. A weapon is accepted only if it fits
    /// the slot type, is owned, and has spare copies not already mounted. Armor ids 8–10 change the
    /// drone material instead of using a slot.
    /// </summary>
    public virtual void equip()
    {
        bool equipable = false;
        int qtdEquiped = 0;
        // Slot 0 takes weapons 0, 3 and 6. Slot 1 takes 4 and 7. Slots 2 and up take 1, 2 and 5.
        if (slot == 0 && (arma == 0 || arma == 3 || arma == 6))
        {
            equipable = true;
        }
        else if (slot == 1 && (arma == 4 || arma == 7))
        {
            equipable = true;
        }
        else if (slot > 1 && (arma == 1 || arma == 2 || arma == 5))
        {
            equipable = true;
        }
        else if (arma >= 8)
        {
            // Armor is accepted for any slot value, since it replaces the drone material.
            equipable = true;
        }

        // The −1 guard keeps acquiredGuns from being indexed with −1.
        if (arma != -1 && gameManager.acquiredGuns[arma] < 1)
        {
            equipable = false;
        }

        // Counts slots already holding this weapon, including the target slot.
        int kk = 0;
        while (kk < 6)
        {
            if (gameManager.equipedGuns[kk] == arma)
            {
                qtdEquiped++;
            }

            kk++;
        }

        // For example, with acquiredGuns[1] = 2 and two slots already holding 1, the count is 2 ≥
        // 2 and the equip is refused. Armor is never written to equipedGuns, so for armor only
        // ownership is checked.
        if (arma != -1 && qtdEquiped >= gameManager.acquiredGuns[arma])
        {
            equipable = false;
        }

        if (equipable)
        {
            // The armor id minus 8 selects both the material and the stored equipedArmor.
            if (arma >= 8)
            {
                if (arma == 8)
                {
                    droneRenderer.material = materialsArmor[0];
                    gameManager.equipedArmor = 0;
                }

                if (arma == 9)
                {
                    droneRenderer.material = materialsArmor[1];
                    gameManager.equipedArmor = 1;
                }

                if (arma == 10)
                {
                    droneRenderer.material = materialsArmor[2];
                    gameManager.equipedArmor = 2;
                }
            }
            else
            {
                // Removes any weapon already in the slot before recording and spawning the new
                // one, so each slot holds one model.
                UnityEngine.Object.Destroy(weaponsInDrone[slot]);
                gameManager.equipedGuns[slot] = arma;
                weaponsInDrone[slot] = Instantiate(weapons[arma], positWeapons[slot].position, positWeapons[slot].rotation) as GameObject;
                weaponsInDrone[slot].transform.parent = positWeapons[slot];
                weaponsInDrone[slot].transform.localScale = new Vector3(1, 1, 1);
                // Weapons 7 and 6 get a fixed local offset on their mount. The same adjustments
                // are repeated in updateEquipedGuns, so both must stay in step.
                if (arma == 7)
                {
                    var c = weaponsInDrone[slot].transform.localPosition;
                    c.y = 0.8f;
                    weaponsInDrone[slot].transform.localPosition = c;
                }
                else
                {
                    if (arma == 6)
                    {
                        weaponsInDrone[slot].transform.localPosition = new Vector3(0, 1, 0.2f);
                    }
                }

                // Shows the slot icon with the texture for the new weapon.
                iconsWeaponsInDrone[slot].active = true;
                iconsWeaponsInDrone[slot].renderer.material.mainTexture = iconsTexts[arma];
            }
        }
        else if (arma == -1 && slot != -1)
        {
            // Unequip path, reached only when arma is −1 and a slot is chosen. It clears the
            // model, the saved entry and the icon.
            UnityEngine.Object.Destroy(weaponsInDrone[slot]);
            gameManager.equipedGuns[slot] = -1;
            iconsWeaponsInDrone[slot].active = false;
        }
    }

    /// <summary>
    /// Navigation coroutine: if podemos allows it, sets state to "init" and blocks other navigation
    /// for 0.5 s while Update moves the rig.
    /// </summary>
    public virtual IEnumerator init() {
        if (podemos)
        {
            podemos = false;
            state = "init";
            // Input stays blocked until the wait ends. A call made while blocked does nothing at
            // all rather than being queued.
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    /// <summary>
    /// Same gate and 0.5 s lock, targeting the "shop" offset.
    /// </summary>
    public virtual IEnumerator shop() {
        if (podemos)
        {
            podemos = false;
            state = "shop";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    /// <summary>
    /// Leaves the hangar. It asks the main camera to fade out, fades the overlay in, and loads the
    /// "main" scene after 2 s.
    /// </summary>
    public virtual IEnumerator exit() {
        if (podemos)
        {
            // SendMessage reaches any component on the main camera that has a fadeOut method.
            Camera.main.SendMessage("fadeOut");
            stateFlash = 1;
            podemos = false;
            // podemos stays false from here on, so no other navigation runs while the scene change
            // is pending.
            yield return new WaitForSeconds(2);
            Application.LoadLevel("main");
        }

    }

    /// <summary>
    /// Same pattern as shop, moving to the equipment panel.
    /// </summary>
    public virtual IEnumerator equipment() {
        if (podemos)
        {
            podemos = false;
            state = "equipment";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    /// <summary>
    /// The three help-equipment coroutines step the rig through offsets one grid cell apart on the
    /// lower row.
    /// </summary>
    public virtual IEnumerator helpEquipment() {
        if (podemos)
        {
            podemos = false;
            state = "helpEquipment";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    public virtual IEnumerator helpEquipment2() {
        if (podemos)
        {
            podemos = false;
            state = "helpEquipment2";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    public virtual IEnumerator helpEquipment3() {
        if (podemos)
        {
            podemos = false;
            state = "helpEquipment3";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    /// <summary>
    /// The three help-shop coroutines step the rig in the opposite x direction along the same lower
    /// row.
    /// </summary>
    public virtual IEnumerator helpShop() {
        if (podemos)
        {
            podemos = false;
            state = "helpShop";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    public virtual IEnumerator helpShop2() {
        if (podemos)
        {
            podemos = false;
            state = "helpShop2";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    public virtual IEnumerator helpShop3() {
        if (podemos)
        {
            podemos = false;
            state = "helpShop3";
            yield return new WaitForSeconds(0.5f);
            podemos = true;
        }

    }

    /// <summary>
    /// Shows or hides the owned icon for each item 0–10 from acquiredGuns, then rewrites the six
    /// count labels.
    /// </summary>
    public virtual void updateAcquiredGuns()
    {
        for (int d = 0; d < 11; d++)
        {
            if (gameManager.acquiredGuns[d] > 0)
            {
                iconsAcquiredGuns[d].SetActiveRecursively(true);
            }
            else
            {
                iconsAcquiredGuns[d].SetActiveRecursively(false);
            }
        }

        // Pairs of labels show the counts of guns 1, 2 and 5, the same pairing used in buy.
        qtdWeaponsIcon[0].text = gameManager.acquiredGuns[1].ToString();
        qtdWeaponsIcon[1].text = gameManager.acquiredGuns[2].ToString();
        qtdWeaponsIcon[2].text = gameManager.acquiredGuns[5].ToString();
        qtdWeaponsIcon[3].text = gameManager.acquiredGuns[1].ToString();
        qtdWeaponsIcon[4].text = gameManager.acquiredGuns[2].ToString();
        qtdWeaponsIcon[5].text = gameManager.acquiredGuns[5].ToString();
    }

    /// <summary>
    /// Rebuilds the drone from saved state. Each slot gets its weapon model and icon, or a hidden
    /// icon when the entry is −1, and the drone gets its armor material. Start calls it once.
    /// </summary>
    public virtual void updateEquipedGuns()
    {
        for (int d = 0; d < 6; d++)
        {
            if (gameManager.equipedGuns[d] == -1)
            {
                iconsWeaponsInDrone[d].active = false;
            }
            else
            {
                iconsWeaponsInDrone[d].active = true;
                // Uses the same spawn, reparent, scale and offset steps as equip, so a saved
                // loadout looks the same as one just equipped.
                weaponsInDrone[d] = Instantiate(weapons[gameManager.equipedGuns[d]], positWeapons[d].position, positWeapons[d].rotation) as GameObject;
                weaponsInDrone[d].transform.parent = positWeapons[d];
                weaponsInDrone[d].transform.localScale = new Vector3(1, 1, 1);
                if (gameManager.equipedGuns[d] == 7)
                {
                    var c = weaponsInDrone[d].transform.localPosition;
                    c.y = 0.8f;
                    weaponsInDrone[d].transform.localPosition = c;
                }
                else
                {
                    if (gameManager.equipedGuns[d] == 6)
                    {
                        weaponsInDrone[d].transform.localPosition = new Vector3(0, 1, 0.2f);
                    }
                }

                iconsWeaponsInDrone[d].renderer.material.mainTexture = iconsTexts[gameManager.equipedGuns[d]];
            }
        }

        // Any equipedArmor value outside 0–2 leaves the drone material unchanged.
        if (gameManager.equipedArmor == 0)
        {
            droneRenderer.material = materialsArmor[0];
        }
        else if (gameManager.equipedArmor == 1)
        {
            droneRenderer.material = materialsArmor[1];
        }
        else if (gameManager.equipedArmor == 2)
        {
            droneRenderer.material = materialsArmor[2];
        }
    }

    /// <summary>
    /// Passes the save on to gameManager.saveGame.
    /// </summary>
    public virtual void save()
    {
        gameManager.saveGame();
    }
}
