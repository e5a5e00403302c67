using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedComboBox;
namespace App{internal sealed class ListSelectionDialog:ScreenBase{private GroupPanel groupPanel;private CaptionLabel valuesLabel;private AmountComboBox valuesComboBox;private CaptionLabel amountLabel;private IValueEditor amountEditor;private string[] labelTexts;public
ListSelectionDialog(string values){labelTexts=ResourceStrings.GetTexts(86);InitializeComponent(values);}private void
InitializeComponent(string values){this.SuspendLayout();BackColor=ScreenBase.DefaultBackground;Caption=labelTexts[0];ShowRightButton=true;RightButtonText=labelTexts[1];RightButtonClick+=OnOk;Rectangle
area=ClientArea;groupPanel=new GroupPanel();groupPanel.Location=new System.Drawing.Point(2*DisplayMetrics.Factor,area.Top+2*DisplayMetrics.Factor);groupPanel.Size=new
System.Drawing.Size(area.Width-4*DisplayMetrics.Factor,70*DisplayMetrics.Factor);area=groupPanel.ClientRectangle;valuesLabel=new CaptionLabel(true);valuesLabel.Location=new System.Drawing.Point(6*DisplayMetrics.Factor,10*DisplayMetrics.Factor);valuesLabel.Size=new
System.Drawing.Size(86*DisplayMetrics.Factor,16*DisplayMetrics.Factor);valuesLabel.Text=labelTexts[2];valuesComboBox=new AmountComboBox();valuesComboBox.Location=new System.Drawing.Point(92*DisplayMetrics.Factor,6*DisplayMetrics.Factor);valuesComboBox.Size=new
System.Drawing.Size(area.Width-98*DisplayMetrics.Factor,24*DisplayMetrics.Factor);valuesComboBox.SelectedIndexChanged+=OnSelectedIndexChanged;valuesComboBox.MaxListHeight=24*DisplayMetrics.Factor*5;string
text=values;string[]parts;int i;parts=text.Split(new char[]{'|'});for(i=0;i<parts.Length;i++){int
index=valuesComboBox.Items.Add((i+1).ToString()+Strings.Get(6642)+parts[i]+Strings.Get(26638));valuesComboBox.Items[i].Tag=parts[i];}amountLabel=new
CaptionLabel(true);amountLabel.Location=new System.Drawing.Point(6*DisplayMetrics.Factor,44*DisplayMetrics.Factor);amountLabel.Size=new
System.Drawing.Size(86*DisplayMetrics.Factor,16*DisplayMetrics.Factor);amountLabel.Text=labelTexts[3];amountEditor=new IValueEditor();amountEditor.Location=new System.Drawing.Point(92*DisplayMetrics.Factor,40*DisplayMetrics.Factor);amountEditor.Size=new
System.Drawing.Size(area.Width-98*DisplayMetrics.Factor,24*DisplayMetrics.Factor);amountEditor.MinValue=0d;amountEditor.MaxValue=1000d;amountEditor.AllowFloat=true;amountEditor.AllowNegative=true;amountEditor.DecimalDigits=5;amountEditor.LostFocus+=OnAmountLostFocus;valuesComboBox.SelectedIndex=0;groupPanel.Controls.Add(valuesLabel);groupPanel.Controls.Add(valuesComboBox);groupPanel.Controls.Add(amountLabel);groupPanel.Controls.Add(amountEditor);Controls.Add(groupPanel);this.ResumeLayout();}private
void OnOk(object sender,EventArgs e){DialogResult=DialogResult.OK;Close();}private void OnAmountLostFocus(object sender,EventArgs e){if(valuesComboBox.SelectedIndex>=0){int
selected=valuesComboBox.SelectedIndex;valuesComboBox.Items.RemoveAt(selected);ItemCollection
items=valuesComboBox.Items;int position=selected;string
number=(selected+1).ToString();string separator=Strings.Get(6642);ListItem
item;double amount=amountEditor.Value;items.Insert(position,number+separator+amount.ToString(Strings.Get(19417))+Strings.Get(26638));item=valuesComboBox.Items[selected];double
tagAmount=amountEditor.Value;item.Tag=tagAmount.ToString(Strings.Get(19417));valuesComboBox.SelectedIndex=selected;}}private
void OnSelectedIndexChanged(object sender,EventArgs e){if(valuesComboBox.SelectedIndex>=0)amountEditor.Value=DisplayMetrics.ParseDouble((string)valuesComboBox.Items[valuesComboBox.SelectedIndex].Tag);}public
string Values{get{string
result="";int i;for(i=0;i<valuesComboBox.Items.Count;i++){result+=valuesComboBox.Items[i].Tag;if(i<valuesComboBox.Items.Count-1)result+=Strings.Get(1473);}return
result;}}}}
