// Stand-in for NGUI's UIScrollBar: a slider that shows a scroll position.
public class UIScrollBar : UISlider { }
