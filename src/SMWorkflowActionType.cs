/// <summary>
/// Two kinds of workflow action: LoadNextLevel and LoadScreen.
/// </summary>
public enum SMWorkflowActionType
{
    LoadNextLevel, 
    LoadScreen,
}
