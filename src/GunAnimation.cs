/*
 * Plays weapon animations chosen by Data.ShiYongQiang. reload, draw, shoot1 and deploying clear
 * canAttack, and Update sets it again with a "setShoot" true message upward once no animation is
 * playing. For weapon 11, shoot1 becomes the pullpin, then throw (1.2 s later), then deploy (0.5 s
 * later) chain. For weapon 2, reload runs start_reload, four inserts at 0.5 s steps, then draw at
 * 2.5 s.
 */
using UnityEngine;
/// <summary>////控制枪支animation动画播放
/// </summary>
public class GunAnimation : MonoBehaviour {
	   
    
    /// <summary>
    /// While false, Update checks every frame for the animation to end.
    /// </summary>
    bool canAttack = true;            //判断会否可开火
    
    void Awake()
    {
        animation.Stop();
    }

    // Update is called once per frame
    void Update()
    {

        //开火动画播放完毕后,发送消息 允许继续攻击
        if (!canAttack)
        {
            // Weapon 11's reload clears canAttack without playing anything, so if no animation is
            // running, the next frame sends setShoot true at once.
            if (!animation.isPlaying)
            {
                canAttack = true;
                gameObject.SendMessageUpwards("setShoot", true);
            }
        }

    }
        
    //默认 idle
    public void idle()
    {
        animation.CrossFade("idle");
    }
    
    //重新装弹 判断是否为狙击枪，榴弹
    public void reload()
    {
        if (Data.ShiYongQiang == 11)//检查是否在 铺设榴弹炸弹
        {
            canAttack = false;
            return;
        }

        if (Data.ShiYongQiang == 2)//检查是否狙击枪
        {
            // Weapon 2 stays able to fire during its timed reload; the draw at 2.5 s clears
            // canAttack until that draw finishes.
            canAttack = true;
            StartReload();
            Invoke("InsertShell", .5f);
            Invoke("InsertShell", 1);
            Invoke("InsertShell", 1.5f);
            Invoke("InsertShell", 2);//插入4枚子弹（插入速度为2；需要2S左右）
            Invoke("draw", 2.5f);
        }
		else
		{

        canAttack = false;
        animation.Play("reload");
		}
    }

    //拿枪
    public void draw()
    {
        if (Data.ShiYongQiang == 11)//检查是否在 铺设榴弹炸弹
        {
            DeployBomb();
            return;
        }

        canAttack = false;
        // draw does not play while deploy runs, and DeployBomb does not play while draw runs, so
        // neither cuts the other off.
        if (animation.IsPlaying("deploy"))//当前动画为deploy时不播放
        {
            return;
        }
        animation.Play("draw");
        if (Data.ShiYongQiang == 2)
        {
            SendMessageUpwards("BoltpullSound", SendMessageOptions.DontRequireReceiver);
        }
    }

    //射击
    public void shoot1()
    {

        if (Data.ShiYongQiang == 11)//检查是否在 铺设榴弹炸弹
        {
            PullinBomb();
            return;
        }

        canAttack = false;
        animation.Stop();
        animation["shoot1"].speed = 1f;
        animation.Play("shoot1");
    }

    //快速射击
    public void shootFast()
    {
        animation["shoot1"].speed = 2.5f;
        animation.Play("shootfast");
    }

    //无弹夹
    public void shootEmpty()
    {
        animation.Stop();
        animation.Play("shoot_empty");
    }

    //拉保险
    private void PullinBomb()
    {
        animation["pullpin"].speed = 1.5f;
        animation.CrossFade("pullpin");//执行时将从当前动画过渡到指定动画
        Invoke("throwBomb", 1.2f);
    }

    private void throwBomb()
    {
        animation["throw"].speed = 1.5f;
        animation.CrossFade("throw");
        Invoke("DeployBomb", .5f);

    }

    //铺设榴弹炸弹
    private void DeployBomb()
    {
        canAttack = false;
        if (animation.IsPlaying("draw"))
        {
            return;
        }
        animation.CrossFade("deploy");
    }
    
    private void StartReload()
    {
        animation.Play("start_reload");
    }

    //插入弹夹
    private void InsertShell()
    {
        animation["insert"].speed = 2;
        animation.Play("insert");
        SendMessageUpwards("InsertshellSound");
    }

}
