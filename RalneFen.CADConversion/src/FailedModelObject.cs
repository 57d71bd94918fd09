/*
 * Pairs a model object with an error message and stack text describing why processing it failed;
 * both texts start empty and can be changed later.
 */
namespace RalneFen.CADConversion
{
  class FailedModelObject
  {
    private ModelObject m_modelObject;
    private string m_errorMessage = string.Empty;
    /// <summary>
    /// Only set through ErrorStack; neither constructor fills it.
    /// </summary>
    private string m_errorStack = string.Empty;

    /// <summary>
    /// Leaves the error message empty.
    /// </summary>
    public FailedModelObject(ModelObject modelObject)
    {
      m_modelObject = modelObject;
    }

    public FailedModelObject(ModelObject modelObject, string errorMessage)
    {
      m_modelObject = modelObject;
      m_errorMessage = errorMessage;
    }

    public ModelObject ModelObject
    {
      get
      {
        return m_modelObject;
      }
      set
      {
        m_modelObject = value;
      }
    }

    public string ErrorMessage
    {
      get
      {
        return m_errorMessage;
      }
      set
      {
        m_errorMessage = value;
      }
    }

    public string ErrorStack
    {
      get
      {
        return m_errorStack;
      }
      set
      {
        m_errorStack = value;
      }
    }
  }
}
