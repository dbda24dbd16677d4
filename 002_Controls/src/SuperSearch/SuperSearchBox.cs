using System;
using System.Windows;
using System.Windows.Controls;

namespace Controls;

/// <summary>
/// A search box in its plainest form: a text box that hands its text to its <see cref="Provider"/> and shows, of the rows
/// of its <see cref="Controller"/>, only those whose ids the provider answers; all rows when the text is empty.
/// </summary>
public class SuperSearchBox:TextBox
{
    public readonly static DependencyProperty providerProperty=DependencyProperty.Register(nameof(Provider),typeof(ISuperSearchBoxProvider),typeof(SuperSearchBox));
    public ISuperSearchBoxProvider Provider
    {
        get=>(ISuperSearchBoxProvider)GetValue(providerProperty);
        set=>SetValue(providerProperty,value);
    }

    public readonly static DependencyProperty controllerProperty=DependencyProperty.Register(nameof(Controller),typeof(SuperListBoxController),typeof(SuperSearchBox));
    public SuperListBoxController Controller
    {
        get=>(SuperListBoxController)GetValue(controllerProperty);
        set=>SetValue(controllerProperty,value);
    }

    private int lastOperationId;

    protected override async void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);
        var operationId=++lastOperationId;
        var controller=Controller;
        if(controller==null||Provider==null)
            return;
        if(Text.Length==0)
        {
            controller.FilterOut(Array.Empty<int>(),onlyValidScope:true);
            return;
        }
        var (handles,_,_,_,answeredOperationId)=await Provider.GetFilteredInHandles(Text,operationId);
        if(answeredOperationId==lastOperationId)
            controller.FilterIn(handles,onlyValidScope:true);
    }
}
