using System;
using System.Reflection;
using System.IO;
using MathWorks.MATLAB.NET.Arrays;
using MathWorks.MATLAB.NET.Utility;

namespace TIE
{
  /// <summary>
  /// The TIE_Class class provides a CLS compliant, MWArray interface to the TIE
  /// M-function.
  /// </summary>
  /// <remarks>
  /// @Version 0.000
  /// </remarks>
  public class TIE_Class : IDisposable
  {
    #region Constructors

    /// <summary internal= "true">
    /// The static constructor instantiates and initializes the MATLAB Compiler Runtime
    /// instance.
    /// </summary>
    static TIE_Class()
    {
      // The runtime is set up once per AppDomain here, and failures are stored in ex_ rather than
      // thrown. An exception escaping a static constructor would leave the type unusable, so each
      // instance constructor reports it instead.
      if (MWMCR.MCRAppInitialized)
      {
        try
        {
          Assembly assembly= Assembly.GetExecutingAssembly();

          string ctfFilePath= assembly.Location;

          // Cuts the file name off the assembly path at the last directory separator, leaving the
          // folder MWMCR is given.
          int lastDelimiter= ctfFilePath.LastIndexOf(Path.DirectorySeparatorChar);

          ctfFilePath= ctfFilePath.Remove(lastDelimiter, (ctfFilePath.Length - lastDelimiter));

          string ctfFileName = "TIE.ctf";

          Stream embeddedCtfStream = null;

          String[] resourceStrings = assembly.GetManifestResourceNames();

          foreach (String resourceString in resourceStrings)
          {
            // Matches on a substring, so the first resource whose name contains "TIE.ctf" wins. If
            // none matches, the stream stays null when passed to MWMCR.
            if (resourceString.Contains(ctfFileName))
            {
              embeddedCtfStream = assembly.GetManifestResourceStream(resourceString);
              break;
            }
          }
          // mcr is assigned only after every earlier step succeeded; any throw leaves it null and
          // sets ex_ instead.
          mcr = new MWMCR("",
                          ctfFilePath, embeddedCtfStream, true);
        }
        catch(Exception ex)
        {
          ex_ = new Exception("MWArray assembly failed to be initialized", ex);
        }
      }
      else
      {
        ex_ = new ApplicationException("MWArray assembly could not be initialized");
      }
    }


    /// <summary>
    /// Constructs a new instance of the TIE class.
    /// </summary>
    public TIE_Class()
    {
      // Either this static constructor assigned mcr or it set ex_, so an instance built past this
      // check always has a usable mcr.
      if(ex_ != null)
      {
        // The same stored exception object is thrown on every attempt, and each throw replaces its
        // stack trace.
        throw ex_;
      }
    }


    #endregion Constructors

    #region Finalize

    /// <summary internal= "true">
    /// Class destructor called by the CLR garbage collector.
    /// </summary>
    ~TIE_Class()
    {
      Dispose(false);
    }


    /// <summary>
    /// Frees the native resources associated with this object
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Dispose(true) has already run, so the finalizer is skipped for this object.
      GC.SuppressFinalize(this);
    }


    /// <summary internal= "true">
    /// Internal dispose function
    /// </summary>
    /// <param name="disposing">
    /// If true relases both managed and unmanaged resources,
    /// else releases only unmanaged resources.
    /// Should always be true, except when called from the finalizer.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
      // Only the flag is set. No runtime or array is released here, and repeated calls are
      // harmless.
      if (!disposed)
      {
        disposed= true;
      }
    }


    #endregion Finalize

    #region Methods

    /// <summary>
    /// Provides a single output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <returns></returns>
    public MWArray TIE()
    {
      // An empty array passes zero inputs; the M-function decides how it handles missing
      // arguments.
      return mcr.EvaluateFunction("TIE", new MWArray[]{});
    }


    /// <summary>
    /// Provides a single output, 1-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public MWArray TIE(MWArray time)
    {
      // Single-output overloads return only the first result; use a numArgsOut overload to get
      // more.
      return mcr.EvaluateFunction("TIE", time);
    }


    /// <summary>
    /// Provides a single output, 2-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="time"></param>
    /// <param name="sig"></param>
    /// <returns></returns>
    public MWArray TIE(MWArray time, MWArray sig)
    {
      return mcr.EvaluateFunction("TIE", time, sig);
    }


    /// <summary>
    /// Provides a single output, 3-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="time"></param>
    /// <param name="sig"></param>
    /// <param name="clean_sig"></param>
    /// <returns></returns>
    public MWArray TIE(MWArray time, MWArray sig, MWArray clean_sig)
    {
      return mcr.EvaluateFunction("TIE", time, sig, clean_sig);
    }


    /// <summary>
    /// Provides a single output, 4-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="time"></param>
    /// <param name="sig"></param>
    /// <param name="clean_sig"></param>
    /// <param name="Rs"></param>
    /// <returns></returns>
    public MWArray TIE(MWArray time, MWArray sig, MWArray clean_sig, MWArray Rs)
    {
      return mcr.EvaluateFunction("TIE", time, sig, clean_sig, Rs);
    }


    /// <summary>
    /// Provides a single output, 5-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="time"></param>
    /// <param name="sig"></param>
    /// <param name="clean_sig"></param>
    /// <param name="Rs"></param>
    /// <param name="rat1"></param>
    /// <returns></returns>
    public MWArray TIE(MWArray time, MWArray sig, MWArray clean_sig, MWArray Rs, 
                       MWArray rat1)
    {
      return mcr.EvaluateFunction("TIE", time, sig, clean_sig, Rs, rat1);
    }


    /// <summary>
    /// Provides the standard 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <returns>Array of MWArray output arguments.</returns>
    public MWArray[] TIE(int numArgsOut)
    {
      // The returned array holds numArgsOut results in the order the M-function produces them.
      return mcr.EvaluateFunction(numArgsOut, "TIE", new MWArray[]{});
    }

    /// <summary>
    /// Provides the standard 1-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <returns>Array of MWArray output arguments.</returns>
    public MWArray[] TIE(int numArgsOut, MWArray time)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time);
    }


    /// <summary>
    /// Provides the standard 2-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <returns>Array of MWArray output arguments.</returns>
    public MWArray[] TIE(int numArgsOut, MWArray time, MWArray sig)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig);
    }


    /// <summary>
    /// Provides the standard 3-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <returns>Array of MWArray output arguments.</returns>
    public MWArray[] TIE(int numArgsOut, MWArray time, MWArray sig, MWArray clean_sig)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig, clean_sig);
    }


    /// <summary>
    /// Provides the standard 4-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <param name="Rs">Input argument #4</param>
    /// <returns>Array of MWArray output arguments.</returns>
    public MWArray[] TIE(int numArgsOut, MWArray time, MWArray sig, MWArray clean_sig, 
                         MWArray Rs)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig, clean_sig, Rs);
    }


    /// <summary>
    /// Provides the standard 5-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <param name="Rs">Input argument #4</param>
    /// <param name="rat1">Input argument #5</param>
    /// <returns>Array of MWArray output arguments.</returns>
    public MWArray[] TIE(int numArgsOut, MWArray time, MWArray sig, MWArray clean_sig, 
                         MWArray Rs, MWArray rat1)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig, clean_sig, Rs, rat1);
    }

    /// <summary>
    /// Provides an interface for the TIE function in which the input and output
    /// arguments are specified as an array of MWArrays.
    /// </summary>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name= "argsOut">Array of MWArray output arguments.</param>
    /// <param name= "argsIn">Array of MWArray input arguments.</param>
    public void TIE(int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn)
    {
      // argsOut is passed by reference so the runtime can fill or replace it with the outputs.
      mcr.EvaluateFunction("TIE", numArgsOut, ref argsOut, argsIn);
    }

    /// <summary>
    /// This method will cause a MATLAB figure window to behave as a modal dialog box.
    /// The method will not return until all the figure windows associated with this
    /// component have been closed.
    /// </summary>
    /// <remarks>
    /// An example of when this method is needed is:
    /// <newpara></newpara>
    /// 1) Use MATLAB engine to start MATLAB (if not already running).
    /// <newpara></newpara>
    /// 2) Get the MATLAB engine interface
    /// <newpara></newpara>
    /// 4) Use the engine interface to push data to MATLAB.
    /// <newpara></newpara>
    /// 5) Evaluate this function. The function will block until all figures have
    /// been closed.
    /// <newpara></newpara>
    /// 6) Use the engine interface to pull data from MATLAB.
    /// <newpara></newpara>
    /// Calling this function at any other time is equiavlent to calling drawnow.
    /// </remarks>
    public void WaitForFiguresToDie()
    {
      // Blocks the calling thread until every figure opened by this component is closed.
      mcr.WaitForFiguresToDie();
    }



    #endregion Methods

    #region Class Members

    /// <summary>
    /// Shared by every instance and never released by Dispose, so disposing one object does not
    /// affect the others.
    /// </summary>
    private static MWMCR mcr= null;

    private static Exception ex_= null;

    /// <summary>
    /// Tracks this instance only; the runtime it uses is static and outlives it.
    /// </summary>
    private bool disposed= false;

    #endregion Class Members
  }
}
