/*
 * Sorts prison entries into friendly and evil dictionaries by each entry's isFriend flag; the
 * class also exposes three public int fields.
 */
using com.game.module.test;
using com.game.module.Prison;
using UnityEngine;

namespace com.game.module.Prison
{
  using Proto;
  using System.Collections.Generic;

  ///监狱缉拿模型
  public class PrisonModel : BaseMode<PrisonModel>
  {
    public int left_num = 0;
    public int right_num = 0;
    public int str_type = 0;
    Dictionary<RolePrisonSmallInfo, RolePrisonVip> prison_friendlys=new Dictionary<RolePrisonSmallInfo, RolePrisonVip>();
    Dictionary<RolePrisonSmallInfo, RolePrisonVip> prison_evils=new Dictionary<RolePrisonSmallInfo, RolePrisonVip>();
    public void SetEvil_Friendlys(RolePrisonSmallInfo info_self,RolePrisonVip vip)
    {
      // Values of isFriend other than 1 or 0 are dropped, and Dictionary.Add throws if the same
      // entry key is added twice.
      if (info_self.isFriend == 1) prison_friendlys.Add(info_self, vip);
      else if (info_self.isFriend == 0) prison_evils.Add(info_self, vip);
    }
  }
}
