/// <summary>
/// V2画面の上に開くWebビュー（WebViewMnagaerを通して開閉する）
/// </summary>
public class IResWebviewObject
{
	public bool m_isOpen = false;

	/// <summary>
	/// 画面座標(x,y)から幅w・高さhで開く
	/// </summary>
	public void open(string url, float x, float y, float w, float h, bool button) {
		WebViewMnagaer.OpenWebView(url, (int)x, (int)y, (int)w, (int)h, button);
		m_isOpen = true;
	}

	public void close() {
		WebViewMnagaer.CloseWebView();
		m_isOpen = false;
	}

	public void setHide(bool hide) {
		WebViewMnagaer.hideView(hide);
	}

	public void callJavaScript(string script) {
		WebViewMnagaer.javascriptCall(script);
	}
}
