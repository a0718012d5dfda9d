/*
 * Accumulates one unit's damage, split into normal, fire, thunder and ice parts plus a separate
 * real amount, together with an id, a name and a used flag. Every accessor and method first reads
 * its own static XLua DelegateBridge field: when that field is set, the call is forwarded to it,
 * and otherwise the C# body runs. The two AddValue overloads sum damage into the instance, Scale
 * multiplies it, and Clear zeroes it by scaling by zero. The arithmetic methods go through the
 * public properties rather than the fields, so bridges installed on the property accessors also
 * take part in them.
 */
using System.Diagnostics;
using XLua;

namespace com.game.module.fight.arpg
{
  public class CacheDamageVo
  {
    private double damageNomal;
    private double damageFire;
    private double damageThunder;
    private double damageIce;
    private string _Name;
    private double damageReal;
    private ulong id;
    /// <summary>
    /// Hidden from the debugger view. It becomes true whenever Name is assigned through the C#
    /// setter, and nothing in this class sets it back to false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isBeUse;
    /// <summary>
    /// There is one static bridge per accessor or method, and a null bridge means the C# body runs.
    /// The two AddValue overloads use separate fields, numbered 0 and 1.
    /// </summary>
    private static DelegateBridge _c__Hotfix0_ctor;
    private static DelegateBridge __Hotfix0_get_Id;
    private static DelegateBridge __Hotfix0_set_Id;
    private static DelegateBridge __Hotfix0_get_DamageReal;
    private static DelegateBridge __Hotfix0_set_DamageReal;
    private static DelegateBridge __Hotfix0_get_Name;
    private static DelegateBridge __Hotfix0_set_Name;
    private static DelegateBridge __Hotfix0_get_IsBeUse;
    private static DelegateBridge __Hotfix0_set_IsBeUse;
    private static DelegateBridge __Hotfix0_get_DamageAll;
    private static DelegateBridge __Hotfix0_get_DamageNormal;
    private static DelegateBridge __Hotfix0_set_DamageNormal;
    private static DelegateBridge __Hotfix0_get_DamageFire;
    private static DelegateBridge __Hotfix0_set_DamageFire;
    private static DelegateBridge __Hotfix0_get_DamageThunder;
    private static DelegateBridge __Hotfix0_set_DamageThunder;
    private static DelegateBridge __Hotfix0_get_DamageIce;
    private static DelegateBridge __Hotfix0_set_DamageIce;
    private static DelegateBridge __Hotfix0_AddValue;
    private static DelegateBridge __Hotfix1_AddValue;
    private static DelegateBridge __Hotfix0_Scale;
    private static DelegateBridge __Hotfix0_Clear;

    /// <summary>
    /// With no bridge the constructor does nothing, so every damage value starts at 0.0, Id at 0,
    /// Name at null and IsBeUse at false.
    /// </summary>
    public CacheDamageVo()
    {
      DelegateBridge fixIpHotfix = CacheDamageVo._c__Hotfix0_ctor;
      if (fixIpHotfix == null)
        return;
      fixIpHotfix.__Gen_Delegate_Imp16(this);
    }

    public ulong Id
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_Id;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp375(this) : this.id;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_Id;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp113(this, value);
        else
          this.id = value;
      }
    }

    public double DamageReal
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_DamageReal;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp1078(this) : this.damageReal;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_DamageReal;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp1380(this, value);
        else
          this.damageReal = value;
      }
    }

    public string Name
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_Name;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp31(this) : this._Name;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_Name;
        if (fixIpHotfix != null)
        {
          fixIpHotfix.__Gen_Delegate_Imp29(this, value);
        }
        else
        {
          // Assigning any Name, null included, marks the object as used, and the flag is set
          // before the name is stored.
          this.IsBeUse = true;
          this._Name = value;
        }
      }
    }

    public bool IsBeUse
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_IsBeUse;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp34(this) : this.isBeUse;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_IsBeUse;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp42(this, value);
        else
          this.isBeUse = value;
      }
    }

    public double DamageAll
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_DamageAll;
        // Reads the four elemental fields directly and leaves damageReal out. For example, normal
        // 10, fire 5, thunder 0, ice 2 and real 7 give 17, not 24.
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp1078(this) : this.damageNomal + this.damageFire + this.damageThunder + this.damageIce;
      }
    }

    public double DamageNormal
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_DamageNormal;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp1078(this) : this.damageNomal;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_DamageNormal;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp1380(this, value);
        else
          this.damageNomal = value;
      }
    }

    public double DamageFire
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_DamageFire;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp1078(this) : this.damageFire;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_DamageFire;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp1380(this, value);
        else
          this.damageFire = value;
      }
    }

    public double DamageThunder
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_DamageThunder;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp1078(this) : this.damageThunder;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_DamageThunder;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp1380(this, value);
        else
          this.damageThunder = value;
      }
    }

    public double DamageIce
    {
      get
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_get_DamageIce;
        return fixIpHotfix != null ? fixIpHotfix.__Gen_Delegate_Imp1078(this) : this.damageIce;
      }
      set
      {
        DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_set_DamageIce;
        if (fixIpHotfix != null)
          fixIpHotfix.__Gen_Delegate_Imp1380(this, value);
        else
          this.damageIce = value;
      }
    }

    public void AddValue(CacheDamageVo cdvo)
    {
      DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_AddValue;
      if (fixIpHotfix != null)
      {
        fixIpHotfix.__Gen_Delegate_Imp29(this, cdvo);
      }
      else
      {
        // Adds all five amounts, DamageReal included, and leaves Id, Name and IsBeUse untouched. A
        // null cdvo throws on this first line, before any value has changed. Passing the instance
        // itself doubles every amount.
        this.DamageNormal += cdvo.DamageNormal;
        this.DamageFire += cdvo.DamageFire;
        this.DamageThunder += cdvo.DamageThunder;
        this.DamageIce += cdvo.DamageIce;
        this.DamageReal += cdvo.DamageReal;
      }
    }

    /// <summary>
    /// Unlike the other overload, this one has no real amount to add, so DamageReal keeps its
    /// value.
    /// </summary>
    public void AddValue(
      double damageNormal,
      double damageFire,
      double damageThunder,
      double damageIce)
    {
      DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix1_AddValue;
      if (fixIpHotfix != null)
      {
        fixIpHotfix.__Gen_Delegate_Imp1381(this, damageNormal, damageFire, damageThunder, damageIce);
      }
      else
      {
        // Each compound assignment runs the property getter and then the setter, so bridges on
        // those accessors see every step.
        this.DamageNormal += damageNormal;
        this.DamageFire += damageFire;
        this.DamageThunder += damageThunder;
        this.DamageIce += damageIce;
      }
    }

    public void Scale(double scale)
    {
      DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_Scale;
      if (fixIpHotfix != null)
      {
        fixIpHotfix.__Gen_Delegate_Imp1380(this, scale);
      }
      else
      {
        // Multiplies all five amounts, again through the properties. For example, Scale(0.5) on
        // normal 10 and real 7 leaves 5 and 3.5. A negative scale flips the signs.
        this.DamageNormal *= scale;
        this.DamageFire *= scale;
        this.DamageThunder *= scale;
        this.DamageIce *= scale;
        this.DamageReal *= scale;
      }
    }

    public void Clear()
    {
      DelegateBridge fixIpHotfix = CacheDamageVo.__Hotfix0_Clear;
      if (fixIpHotfix != null)
        fixIpHotfix.__Gen_Delegate_Imp16(this);
      else
        this.Scale(0.0);
    }
  }
}
