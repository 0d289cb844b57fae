/*
 * Exercises the small effect, audio, input and inventory behaviours one at a time. Each case
 * builds the GameObjects it needs, or loads a scene through the GameTest helpers, then advances
 * EngineHost by frames or seconds. It then reads back material properties, transforms, components
 * or PlayerPrefs. Random outcomes are sampled many times and checked by having seen every case.
 * Static state such as InvDatabase.list and UIItemSlot.draggedItem is reset or restored by the
 * cases that touch it.
 */
using System.Linq;
using ProFlares;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    // Inactive, so its scripts wake when configured and activated, as in a scene.
    static GameObject Off(string name) { var go = new GameObject(name); go.SetActive(false); return go; }

    [Fact]
    public void RotateTransformTurnsTheGarageCars()
    {
        // Garage loads the garage scene. Just under a second of simulated time should leave the
        // turntable at 20 degrees of yaw, to two decimals.
        Garage();
        EngineHost.Run(0.98f);
        Assert.Equal(20f, Obj("Turntable").transform.localRotation.eulerAngles.y, 2);
        // The first car hangs under the turntable, so it turns with it rather than rotating on its
        // own.
        Assert.Same(Obj("Turntable").transform, Obj("Car0").transform.parent);
    }

    [Fact]
    public void UVAnimationShowsFrameOfClock()
    {
        var uv = new GameObject("Fire").AddComponent<UVAnimation>();
        uv.mat = new Material();
        uv.uvTileX = 8;
        uv.uvTileY = 2;
        // Runs 2.5 seconds with an 8 by 2 sheet, so the frame index has wrapped past the 16 tiles
        // several times.
        EngineHost.Run(2.5f);
        // Frame 75 of 16 is 11: column 3 of 8, row 1 of 2.
        Vector2 off = uv.mat.GetTextureOffset("_MainTex"), size = uv.mat.GetTextureScale("_MainTex");
        // The offset x is the column over the tile count, 3 / 8 = 0.375. The scale is one tile,
        // 1/8 wide and 1/2 high.
        Assert.Equal((0.375f, 0f), (off.x, off.y));
        Assert.Equal((0.125f, 0.5f), (size.x, size.y));
    }

    [Fact]
    public void ScrollCarEnvSwapsTexturesAndScrolls()
    {
        EngineHost.LoadScene("Miami_Drag");
        var env = Get<ScrollCarEnv>("CarBody");
        Material m = env.CarBody.material;
        // With isMove false, one frame must leave the sharp cube map and never write _EnvTimer;
        // HasProperty false shows that the timer was not set.
        env.isMove = false;
        EngineHost.Frame();
        Assert.Same(env.Miami_Cube, m.GetTexture("_Cube"));
        Assert.False(m.HasProperty("_EnvTimer"));
        env.isMove = true;
        // After one second of moving, the cube is swapped for the blurred one, the side and top
        // textures are set, and the timer equals the elapsed second.
        EngineHost.Run(1);
        Assert.Same(env.Miami_Blur, m.GetTexture("_Cube"));
        Assert.Same(env.SideTex, m.GetTexture("_EnvSide"));
        Assert.Same(env.TopTex, m.GetTexture("_EnvTop"));
        Assert.Equal(1f, m.GetFloat("_EnvTimer"), 3);
        // Flipping the direction makes the timer run back: from 1 it drops to 0.5 after half a
        // second.
        env.flipDirection = true;
        EngineHost.Run(0.5f);
        Assert.Equal(0.5f, m.GetFloat("_EnvTimer"), 3);
    }

    [Fact]
    public void GetCustomizationDataPaintsByVinyl()
    {
        var colours = new[] { Color.red, Color.blue, Color.green };
        var copColor = new Color(0.1f, 0.2f, 0.3f);
        var vinyls = new[] { new Texture(), new Texture() };
        // Covers both the cop branch and the civilian branch of the paint choice.
        foreach (bool cop in new[] { false, true })
        {
            var seen = new bool[2];
            // Twenty cars per branch make it all but certain that both vinyls are drawn. The
            // chance of missing one is 2 × 0.5^20.
            for (int i = 0; i < 20; i++)
            {
                // The fields are set while the object is inactive, so the setup that runs on
                // activation sees them.
                GameObject go = Off("Car");
                var c = go.AddComponent<GetCustomizationData>();
                c.isCop = cop; c.CarsColours = colours; c.CopColor = copColor; c.Vinyls = vinyls; c.myMaterial = new Material();
                go.SetActive(true);
                Material m = c.myMaterial;
                // The vinyl is picked at random, so its index is recovered from the decal texture;
                // the mask must be the same texture.
                int v = System.Array.IndexOf(vinyls, m.GetTexture("_DecalTex"));
                Assert.True(v >= 0);
                seen[v] = true;
                Assert.Same(vinyls[v], m.GetTexture("_DecalMask"));
                        // Cops get CopColor only with vinyl 0 and black otherwise. Civilians get
                        // one of CarsColours with a black decal on vinyl 0 and a white decal
                        // otherwise.
                        if (cop)
                    Assert.Equal(v == 0 ? copColor : Color.black, m.GetColor("_Color"));
                else
                {
                    Assert.Contains(m.GetColor("_Color"), colours);
                    Assert.Equal(v == 0 ? Color.black : Color.white, m.GetColor("_DecalColor"));
                }
            }
            Assert.True(seen[0] && seen[1]);
        }
    }

    [Fact]
    public void GearEffectPlaysForFourGearsOnly()
    {
        var anim = new GameObject("CamTarget").AddComponent<Animation>();
        var gear = new GameObject("GearButton").AddComponent<GearEffect>();
        gear.CamTarget = anim.transform; gear.anims = new[] { "CamShift" }; gear.speed = 1.5f;
        // Each round stops the animation first, so IsPlaying proves that this click started
        // CamShift again.
        for (int i = 0; i < 4; i++)
        {
            anim.Stop();
            gear.SendMessage("OnClick");
            Assert.True(anim.IsPlaying("CamShift"));
        }
        // The clip must play on layer 1 at the speed set on the button.
        Assert.Equal((1, 1.5f), (anim["CamShift"].layer, anim["CamShift"].speed));
        anim.Stop();
        // A fifth click plays nothing: the effect counts clicks and stops after four gears.
        gear.SendMessage("OnClick");
        Assert.False(anim.isPlaying);
    }

    [Fact]
    public void CarAudioPitchFollowsGasFill()
    {
        EngineHost.LoadScene("Miami_Drag");
        EngineHost.Frame();
        // The engine pitch expected after the first frame of the drag scene, to four decimals.
        Assert.Equal(0.4125f, Get<FF_CarAudio>("CarAudio").EngineSource.pitch, 4);
    }

    [Fact]
    public void DelayScriptShowsTextThenShowMe()
    {
        Garage();
        var label = Get<UILabel>("FirstTimeText");
        // Just before the first delay runs out, neither the label nor ShowMe is visible.
        EngineHost.Run(0.96f);
        Assert.False(label.enabled || Shown("ShowMe"));
        // One more frame crosses the delay, enabling the label together with its typewriter
        // effect.
        EngineHost.Frame();
        Assert.True(label.enabled && Get<TypewriterEffect>("FirstTimeText").enabled);
        // ShowMe has a second, longer delay and appears only on the frame after 1.98 further
        // seconds.
        EngineHost.Run(1.98f);
        Assert.False(Shown("ShowMe"));
        EngineHost.Frame();
        Assert.True(Shown("ShowMe"));
    }

    [Fact]
    public void ZoomFollowsWheelAndClampsArrowKeys()
    {
        var t = new GameObject("Cam").AddComponent<Zoom>().transform;
        Input.SetAxis("Mouse ScrollWheel", 0.25f);
        EngineHost.Frame();
        // The wheel value moves z directly, with no scaling by frame time: 0.25 in one frame.
        Assert.Equal(0.25f, t.localPosition.z, 4);
        Input.SetAxis("Mouse ScrollWheel", 0f);
        Input.SetKey(KeyCode.UpArrow, true);
        EngineHost.Run(1);
        // Holding Up for a second ends exactly at 3, the upper clamp.
        Assert.Equal(3f, t.localPosition.z);
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        EngineHost.Run(2);
        // Holding Down for two seconds ends exactly at -2, the lower clamp.
        Assert.Equal(-2f, t.localPosition.z);
    }

    [Fact]
    public void CopyRotationValueCopiesTargetOrDisables()
    {
        var target = new GameObject("Sun").transform;
        var copy = new GameObject("Flare").AddComponent<CopyRotationValue>();
        var lone = new GameObject("Lone").AddComponent<CopyRotationValue>();
        copy.target = target;
        target.rotation = Quaternion.Euler(0, 45, 0);
        EngineHost.Frame();
        // The target's world rotation is copied into the flare's local rotation each frame; a
        // second rotation checks that the copy keeps following.
        Assert.Equal(target.rotation, copy.transform.localRotation);
        target.rotation = Quaternion.Euler(30, 0, 0);
        EngineHost.Frame();
        Assert.Equal(target.rotation, copy.transform.localRotation);
        // A copier with no target disables itself.
        Assert.False(lone.enabled);
    }

    static InvDatabase Database(params InvBaseItem[] items)
    {
        // Clears the static list first, so a database left over from an earlier case is not found
        // by lookups.
        InvDatabase.list.Clear();
        var db = new GameObject("Database").AddComponent<InvDatabase>();
        db.items.AddRange(items);
        return db;
    }

    [Fact]
    public void EquipItemsEquipsAndRemovesItself()
    {
        var sword = new InvBaseItem { id = 5, slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 9 };
        Database(sword);
        var hero = new GameObject("Hero");
        // Only the item id is given; the equipping looks it up in the database created just above.
        hero.AddComponent<EquipItems>().itemIDs = new[] { 5 };
        EngineHost.Frame();
        // After one frame the component has equipped its items and removed itself, adding an
        // InvEquipment to hold them.
        Assert.Null(hero.GetComponent<EquipItems>());
        InvGameItem got = hero.GetComponent<InvEquipment>().GetItem(InvBaseItem.Slot.Weapon);
        Assert.Same(sword, got.baseItem);
        // The created item level is drawn within the base item's min and max, here 3 to 9.
        Assert.InRange(got.itemLevel, 3, 9);
    }

    [Fact]
    public void EquipRandomItemTapEquipsDatabaseItem()
    {
        InvDatabase db = Database(
            new InvBaseItem { id = 1, slot = InvBaseItem.Slot.Weapon, minItemLevel = 2, maxItemLevel = 4 },
            new InvBaseItem { id = 2, slot = InvBaseItem.Slot.Shield, minItemLevel = 2, maxItemLevel = 4 });
        var eq = new GameObject("Hero").AddComponent<InvEquipment>();
        var button = new GameObject("Random").AddComponent<EquipRandomItem>();
        button.equipment = eq;
        button.SendMessage("OnClick");
        // Gathers whatever is worn in each database item's slot; exactly one random item must have
        // been equipped.
        InvGameItem[] worn = db.items.Select(b => eq.GetItem(b.slot)).Where(g => g != null).ToArray();
        Assert.Single(worn);
        Assert.Contains(worn[0].baseItem, db.items);
        Assert.InRange(worn[0].itemLevel, 2, 4);
    }

    [Fact]
    public void EquipmentSlotTapSwapsDraggedItem()
    {
        var sword = new InvBaseItem { id = 1, slot = InvBaseItem.Slot.Weapon };
        InvGameItem old = new InvGameItem(1, sword), held = new InvGameItem(1, sword);
        var eq = new GameObject("Hero").AddComponent<InvEquipment>();
        eq.Equip(old);
        var slot = new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>();
        slot.equipment = eq; slot.slot = InvBaseItem.Slot.Weapon;
        // An item held by the cursor is tapped onto an occupied slot, so the two items must swap
        // places.
        UIItemSlot.draggedItem = held;
        slot.SendMessage("OnClick");
        Assert.Same(held, eq.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Same(old, UIItemSlot.draggedItem);
        // Restores the static dragged item so that later cases start with an empty cursor.
        UIItemSlot.draggedItem = null;
    }

    [Fact]
    public void DeleteAllClearsPlayerPrefs()
    {
        PlayerPrefs.SetInt("Cash", 500); PlayerPrefs.SetString("Car", "Mustang");
        GameObject go = Off("Reset");
        go.AddComponent<deleteall>();
        // Activation wipes every saved key, including the two set above.
        go.SetActive(true);
        Assert.Empty(PlayerPrefs.All);
    }
}
