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
    using Proto;
    using com.game.data;

    /// <summary>
    /// Adds no members, so all of its behavior is what BaseView&lt;ResourceDomainView&gt; provides.
    /// </summary>
    class ResourceDomainView : BaseView<ResourceDomainView>
    {
    }
}
