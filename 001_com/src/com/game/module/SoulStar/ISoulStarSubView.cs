using com.game.module.test;

namespace com.game.module.SoulStar { 
	/// <summary>
	/// Contract for the sub-panels of the star soul screen: refresh from optional data and release
	/// running work on teardown.
	/// </summary>
	public interface ISoulStarSubView: ISimpleView {
		/// <summary>
		/// 刷新界面
		/// </summary>
		/// <param name="data"></param>
		void updateView(object data = null);
		/// <summary>
		/// 销毁
		/// </summary>
		void destroy();
	}
}
