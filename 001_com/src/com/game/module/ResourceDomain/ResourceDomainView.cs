/*
 *==============================================================================
 *FileName :   ResourceDomainView.cs
 *Description: 资源位界面
 *==============================================================================
*/

namespace com.game.module.ResourceDomain
{
    using com.game;
    using com.game.manager;
    using com.game.module.test;
    using com.game.module.core;
    using Proto;
    using com.game.data;
    using com.game.Public.UI;

    /// <summary>
    /// Slot window; its behaviour comes from BaseView.
    /// </summary>
    class ResourceDomainView : BaseView<ResourceDomainView>
    {
    }
}
