/*
 * Gives every Component extension methods that pull pooled sounds, particle effects and objects
 * from RENLAVO.DDPool by a fixed prefab name, so callers write this.Spawn跳跃() and the like. Sound
 * methods pass only the name to SpawnAS. Particle and GameObject methods also pass the caller's
 * scene to SpawnPS or SpawnGO, so the result belongs to the scene that owns the calling component.
 * Spawn_随机颜色光柱 uses a list held by the caller to deal its seven pillar effects in shuffled rounds,
 * and Spawn_FoodTouch moves its result under the UI root. The two Despawn overloads hand a
 * transform back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region stuff
public static class GamePool
{
    /// <summary>
    /// Returns the pooled GameObject as DDPool gives it, with no reparenting or reset.
    /// </summary>
    public static GameObject SpawnXJL小精灵(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnGO(aComponent.gameObject.scene, "小精灵");
    }

    /// <summary>
    /// Sound spawns take no scene argument, and aComponent serves only as the extension-method
    /// receiver and is not read.
    /// </summary>
    public static AudioSource SpawnCDDJSY菜单点击声音(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("菜单点击声音");
    }

    public static AudioSource Spawn按钮点击(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("按钮点击");
    }

    public static AudioSource Spawn地图块掉落(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("地图块掉落");
    }

    public static AudioSource Spawn吃钻石(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("吃钻石");
    }

    public static AudioSource Spawn倒计时(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("倒计时");
    }

    public static AudioSource Spawn失败(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("失败");
    }

    public static AudioSource Spawn跳跃(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("跳跃");
    }

    public static AudioSource Spawn转向(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("转向");
    }

    public static AudioSource Spawn过关(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("过关");
    }

    public static AudioSource Spawn角色过存盘点(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("角色过存盘点");
    }

    public static AudioSource Spawn打开礼盒(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("打开礼盒");
    }

    public static AudioSource Spawn动物1(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("动物1");
    }

    public static AudioSource Spawn动物2(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("动物2");
    }

    public static AudioSource Spawn动物3(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("动物3");
    }

    public static AudioSource Spawn数字碎开(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("数字碎开");
    }

    public static AudioSource Spawn撞到障碍(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("撞到障碍");
    }

    public static AudioSource Spawn动物掉落(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("动物掉落");
    }

    public static AudioSource Spawn动物失败倒下(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("动物失败倒下");
    }

    public static AudioSource Spawn终点相遇(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("终点相遇");
    }

    public static AudioSource Spawn彩虹出现(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("彩虹出现");
    }

    public static AudioSource Spawn植物冒出(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("植物冒出");
    }

    public static AudioSource Spawn木头滚动(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("木头滚动");
    }

    public static AudioSource Spawn云朵掉落(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("云朵掉落");
    }

    public static AudioSource Spawn警告(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("警告");
    }

    public static AudioSource Spawn竖起(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("竖起");
    }

    public static AudioSource Spawn火箭发射(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("火箭发射");
    }

    public static AudioSource Spawn车杆落下(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("车杆落下");
    }

    public static AudioSource Spawn气球(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("气球");
    }

    public static AudioSource Spawn小卡片(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("小卡片");
    }

    public static AudioSource Spawn左脚步声(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("左脚步声");
    }

    public static AudioSource Spawn右脚步声(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnAS("右脚步声");
    }

    /// <summary>
    /// From here on, particle spawns pass the caller's scene. Several map a descriptive method name
    /// onto a prefab name that differs from it, so the pool looks up the string, not the method
    /// name.
    /// </summary>
    public static ParticleSystem SpawnCDLZ菜单粒子(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene, "菜单粒子");
    }

    public static ParticleSystem Spawn角色消失特效(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene, "M_3D_PickItem_03");
    }

    public static ParticleSystem Spawn吃钻石特效(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene, "M_3D_Hit_02");
    }

    public static ParticleSystem Spawn点击特效(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene, "ring_touch");
    }

    public static ParticleSystem Spawn通过终点放烟花(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "FireWork2");
    }

    public static ParticleSystem Spawn通过终点放气球(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "PAR_BalloonBurstCrftA_0000");
    }

    public static ParticleSystem Spawn通过终点放小卡片(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "PAR_CBurstA_0000");
    }

    public static ParticleSystem Spawn_giftboom礼盒爆炸(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "gift_explossion");
    }

    public static ParticleSystem Spawn_烟幕(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "smoke");
    }

    public static ParticleSystem Spawn_植物破土(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "WFXMR_BImpact");
    }

    public static ParticleSystem Spawn_percent百分比数字爆炸(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "percent_explossion");
    }

    public static ParticleSystem Spawn心型特效(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "hearts");
    }

    public static ParticleSystem Spawn_彩虹(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
            "Rainbow");
    }

    /// <summary>
    /// Works as a shuffle bag over seven effects held in list, which the caller must keep between
    /// calls. When list has entries, the first is removed and used. When it is empty, it is
    /// refilled with 0 to 6 in random order and then the first is taken. Example: an empty list
    /// might fill as [4,1,6,0,2,5,3]; this call spawns LightMuzzleBig and leaves six entries, so
    /// seven calls in a row give each colour once before any repeats.
    /// </summary>
    public static ParticleSystem Spawn_随机颜色光柱(this Component aComponent, ref List<int> list)
    {
        int random_一;

        if (list.Count > 0)
        {
            random_一 = list[0];
            list.RemoveAt(0);
        }
        else
        {
            // Random.Range with integer bounds excludes 7, so draws fall in 0 to 6. A draw already
            // in list is thrown away and drawn again until all seven values are present.
            while (list.Count < 7)
            {
                int random_二 = UnityEngine.Random.Range(0, 7);
                if (!list.Contains(random_二))
                {
                    list.Add(random_二);
                }
            }

            random_一 = list[0];
            list.RemoveAt(0);
        }

        switch (random_一)
        {
            case 0:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "ArcaneMuzzleBig");
            case 1:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "FireMuzzleBig");
            case 2:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "FrostMuzzleBig");
            case 3:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "LifeMuzzleBig");
            case 4:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "LightMuzzleBig");
            case 5:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "StormMuzzleBig");
            case 6:
                return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene,
                    "WaterMuzzleBig");
            // Reached only if the caller put a value outside 0 to 6 into list, and the caller then
            // gets null.
            default:
                return null;
        }
    }

    public static ParticleSystem Spawn_UI_吃钻石特效(this Component aComponent)
    {
        return RENLAVO.DDPool.SpawnPS(aComponent.gameObject.scene, "ui_flash");
    }

    public static GameObject Spawn_FoodTouch(this Component aComponent)
    {
        GameObject foodTouch = RENLAVO.DDPool.SpawnGO(aComponent.gameObject.scene, "Diamonds");
        // SetParent keeps the world transform by default, which can change the local scale under
        // the UI root, so the scale is set back to one straight after.
        foodTouch.transform.SetParent(MainUIRoot.Instance.transform);
        foodTouch.transform.localScale = Vector3.one;
        return foodTouch;
    }

    /// <summary>
    /// Both overloads return the object's transform to DDPool, so a spawned component or its
    /// GameObject can be despawned with the same call.
    /// </summary>
    public static void Despawn(this Component aComponent)
    {
        RENLAVO.DDPool.Despawn(aComponent.transform);
    }

    public static void Despawn(this GameObject aGameObject)
    {
        RENLAVO.DDPool.Despawn(aGameObject.transform);
    }
}
#endregion
