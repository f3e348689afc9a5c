/*
 * Shows a help window whose title and text come from the functionExplain table entry chosen by an
 * index. FuncitonExplain_Open_Event stores the index in curIdx. Only when no window is held does
 * it load one, from Resources in the editor or from an asset bundle otherwise, and both paths then
 * call initViewData to fill it. FunctionExplain_Close_Event destroys the window and clears the
 * reference, so the next open loads it again.
 */
using UnityEngine;
using System.Collections;
/// <summary>
///功能解释板
/// </summary>
public class FuncitonExplainHandle : MonoBehaviour 
{
	GameObject m_FuncitonExplainWindow;
	private int curIdx;
	
	
	public void FuncitonExplain_Open_Event(int index)
	{
		// The index is stored even while a window is already held; in that case the call does
		// nothing more.
		curIdx = index;
		if(m_FuncitonExplainWindow == null)
		{
            if (MainScripts.isEditor)
			{
				OpenFuncitonExplain_editor();
			}
			else
			{
				StartCoroutine(OpenFuncitonExplain_Ie());
			}
		}
	}
	
	//编辑器
	void OpenFuncitonExplain_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_FuncitonExplainWindow, "Windows/FunctionExplain/FunctionExplainPanel", MainScripts.GetAnchor.transform,true);
		initViewData();
	}
	
	//AB模型
	IEnumerator OpenFuncitonExplain_Ie()
	{
		if(m_FuncitonExplainWindow == null)
		{
			//读取本地AB信息
			yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"FunctionExplainPanel",Resource_Type.Resource_Windows) );
			m_FuncitonExplainWindow = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FunctionExplainPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}
		initViewData();
	}
	
	//填充界面数据
	void initViewData()
	{
		if(m_FuncitonExplainWindow != null&& m_FuncitonExplainWindow.transform != null)
		{
			UILabel explainText = null;
			UILabel titleName = null;
			
			
			Transform contents = m_FuncitonExplainWindow.transform.FindChild("contents/FunctionExplainContentPanel");
			titleName = m_FuncitonExplainWindow.transform.FindChild("contents/TitleTxt").GetComponent<UILabel>();
			explainText = m_FuncitonExplainWindow.transform.FindChild("contents/FunctionExplainLabel").GetComponent<UILabel>();	
			if(titleName != null && explainText != null)
			{
				BaseFunctionExplainTemplate funExp = MainScripts.GetDataBase.functionExplain[curIdx];
				if(funExp != null)
				{

					titleName.text = funExp.m_titleDes;
					// The content text goes through ToolSet.GetTextWithNewLine before it is shown,
					// while the title is used as stored.
					explainText.text = ToolSet.GetTextWithNewLine(funExp.m_contDes);
				}
				
			}
			if(curIdx == 24)
			{
				m_FuncitonExplainWindow.transform.FindChild("contents/preinstallShow").gameObject.SetActive(true);
			}
			
		}
	}
	
	
	public void FunctionExplain_Close_Event()
	{
		LoadingResourceType.DestoryObject(m_FuncitonExplainWindow);
		m_FuncitonExplainWindow = null;
	}	
	
}
