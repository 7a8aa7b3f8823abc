using UnityEngine;

public class CSAskAndAnswer : CCListItem 
{
	public 	SpriteText 		STTitle;
	public 	SpriteText		STContent;
	
	protected CSSetting.AskAndAnswerUnit 		mLastData;
	
	public override void	RefeshItemContent()
	{
		UpdateView();
	}
	
	//call this whenever want to refrsh the item belong to tablerow
	public void	UpdateView()
	{
		CSSetting.AskAndAnswerUnit _ansUnit=mDataHold as CSSetting.AskAndAnswerUnit;
		if(_ansUnit==null)
			return ;
		
		// Reference comparison: the labels are rewritten only when a different unit is bound.
		if(mLastData==_ansUnit)
			return ;
		
		mLastData=_ansUnit;
		STTitle.Text=_ansUnit.Question;
		STContent.Text=_ansUnit.Answer;
		
	}
}
