using System;
using System.Reflection;
using System.IO; 
using MathWorks.MATLAB.NET.Arrays; 
using MathWorks.MATLAB.NET.Utility; 
namespace TIENative
{
  /// <summary>
  /// The TIE_Class class provides a CLS compliant interface to the M-functions
  /// contained in the files:
  /// <newpara> TIE.m </newpara>
  /// deployed from MATLAB.
  /// </summary>
  /// <remarks>
  /// @Version 0.0.0.0
  /// </remarks>
  public class TIE_Class : IDisposable
  {
    #region Constructors

    /// <summary internal= "true">
    /// The static constructor instantiates and initializes the MATLAB Common Runtime instance.    
    /// </summary>
    static TIE_Class()
    {
      // This runs once per AppDomain. A failure is stored in ex_ rather than thrown, because an
      // exception escaping a static constructor would leave the type unusable for the rest of the
      // process. Each instance constructor rethrows the stored failure instead.
      if (MWMCR.MCRAppInitialized)
      {
        try
        {
          Assembly assembly= Assembly.GetExecutingAssembly();

          string ctfFilePath= assembly.Location;

          // This finds the last directory separator to cut the file name off the assembly path.
          int lastDelimiter= ctfFilePath.LastIndexOf(Path.DirectorySeparatorChar);

          // This keeps only the directory. For example, "C:\app\bin\TIENative.dll" becomes
          // "C:\app\bin" with no trailing separator.
          ctfFilePath= ctfFilePath.Remove(lastDelimiter, (ctfFilePath.Length - lastDelimiter));

          string ctfFileName = "TIE.ctf";

          Stream embeddedCtfStream = null;

          String[] resourceStrings = assembly.GetManifestResourceNames();

          // Manifest resource names usually carry a namespace prefix, so this is a substring match
          // rather than an equality test. The break keeps the first matching name. If nothing
          // matches, the stream stays null and null is what the runtime receives.
          foreach (String resourceString in resourceStrings)
          {
            if (resourceString.Contains(ctfFileName))
            {
              embeddedCtfStream = assembly.GetManifestResourceStream(resourceString);
              break;
            }
          }
          // mcr is static, so every instance of this class shares one runtime instance. It is
          // created once, here, and never replaced.
          mcr= new MWMCR("",
                         ctfFilePath, embeddedCtfStream, true);
        }
        catch(Exception ex)
        {
          // Wrapping keeps the original failure as InnerException, which includes a failed path
          // trim or a runtime construction error. Callers see this only when they construct an
          // instance.
          ex_ = new Exception("MWArray assembly failed to be initialized", ex);
        }
      }
      else
      {
        // This path has no inner exception, because nothing was attempted when the runtime
        // application state reports it is not initialized.
        ex_ = new ApplicationException("MWArray assembly could not be initialized");
      }
    }


    /// <summary>
    /// Constructs a new instance of the TIE_Class class.
    /// </summary>
    public TIE_Class()
    {
      // Every constructed instance therefore sees a non-null mcr. ex_ is null only when the try
      // block ran to completion and assigned mcr.
      if(ex_ != null)
      {
        // This rethrows the same stored exception object on every construction attempt. Throwing
        // it again overwrites its stack trace with this location. The original failure stays
        // reachable through InnerException when it was wrapped.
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
      // This passes false because it runs on the finalizer thread, where other managed objects may
      // already have been finalized.
      Dispose(false);
    }
    #endregion Finalize

    #region IDisposable Members
    /// <summary>
    /// Frees the native resources associated with this object
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // After an explicit Dispose the finalizer is skipped, so the object is not queued for
      // finalization a second time.
      GC.SuppressFinalize(this);
    }


    /// <summary internal= "true">
    /// Internal dispose function
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // The flag makes repeated Dispose calls harmless. It belongs to this instance only, and the
      // shared static mcr is not touched here, so disposing one wrapper leaves other instances
      // working.
      if (!disposed)
      {
        disposed= true;
        }
      }
    #endregion

    #region Methods

    /// <summary>
    /// Provides a single output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    public object TIE()
    {
      // An empty argument array calls TIE with no inputs. This single-result form returns only the
      // first output of the function.
      return mcr.EvaluateFunction("TIE", new Object[]{});
     }


    /// <summary>
    /// Provides a 1-input, 1-output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="time">Input argument #1</param>
    public object TIE(object time)
    {
      // Arguments are passed positionally. The first one given is always bound as time.
      return mcr.EvaluateFunction("TIE", time);
     }


    /// <summary>
    /// Provides a 2-input, 1-output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    public object TIE(object time, object sig)
    {
      return mcr.EvaluateFunction("TIE", time, sig);
     }


    /// <summary>
    /// Provides a 3-input, 1-output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    public object TIE(object time, object sig, object clean_sig)
    {
      return mcr.EvaluateFunction("TIE", time, sig, clean_sig);
     }


    /// <summary>
    /// Provides a 4-input, 1-output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <param name="Rs">Input argument #4</param>
    public object TIE(object time, object sig, object clean_sig, object Rs)
    {
      // Positional order across these overloads is time, sig, clean_sig, Rs, and rat1 always comes
      // after Rs. Swapping arguments here would change which value the M-function treats as which.
      return mcr.EvaluateFunction("TIE", time, sig, clean_sig, Rs);
     }


    /// <summary>
    /// Provides a 5-input, 1-output, 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <param name="Rs">Input argument #4</param>
    /// <param name="rat1">Input argument #5</param>
    public object TIE(object time, object sig, object clean_sig, object Rs, object rat1)
    {
      // This is the longest form. Any further inputs need the protected array-based overload
      // below.
      return mcr.EvaluateFunction("TIE", time, sig, clean_sig, Rs, rat1);
     }


    /// <summary>
    /// Provides the standard 0-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    public Object[] TIE(int numArgsOut)
    {
      // The numArgsOut forms return every requested output in an array rather than only the first.
      // Asking for more outputs than the function produces makes the runtime call fail.
      return mcr.EvaluateFunction(numArgsOut, "TIE", new Object[]{});
     }


    /// <summary>
    /// Provides the standard 1-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    public Object[] TIE(int numArgsOut, object time)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time);
     }


    /// <summary>
    /// Provides the standard 2-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    public Object[] TIE(int numArgsOut, object time, object sig)
    {
      // The same positional order applies as in the single-result overloads. Only the output count
      // differs.
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig);
     }


    /// <summary>
    /// Provides the standard 3-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    public Object[] TIE(int numArgsOut, object time, object sig, object clean_sig)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig, clean_sig);
     }


    /// <summary>
    /// Provides the standard 4-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <param name="Rs">Input argument #4</param>
    public Object[] TIE(int numArgsOut, object time, object sig, object clean_sig, object Rs)
    {
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig, clean_sig, Rs);
     }


    /// <summary>
    /// Provides the standard 5-input Objectinterface to the TIE M-function.
    /// </summary>
    /// <remarks>
    /// <para>M-Documentation:</para>
    /// <para> TIE(time,sig,...)</para>
    ///<para>-time -- a 1xN or Nx1 vector of time intervals</para>
    ///<para>-sig -- a 1xN or Nx1 vector of the cycle time intervals</para>
    ///<para>-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with</para>
    ///<para>                  sampling errors removed</para>
    ///<para>-(possible) rat1 -- a 1xN vector of periods in units of ref_clock</para>
    ///<para>                  (only used for calculating CEE)</para>
    ///<para>-(possible) Rs -- sampling frequency (only used for calculating CEE)</para>
    ///<para>*As of right now, TIE only returns max|TIE|.</para>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="time">Input argument #1</param>
    /// <param name="sig">Input argument #2</param>
    /// <param name="clean_sig">Input argument #3</param>
    /// <param name="Rs">Input argument #4</param>
    /// <param name="rat1">Input argument #5</param>
    public Object[] TIE(int numArgsOut, object time, object sig, object clean_sig, object Rs, object rat1)
    {
      // This passes the same five inputs in the same order as the five-input single-result
      // overload.
      return mcr.EvaluateFunction(numArgsOut, "TIE", time, sig, clean_sig, Rs, rat1);
     }


    /// <summary>
    /// Provides an interface for the TIE function in which the input and
    /// output arguments are specified as an array of MWArrays.
    /// </summary>
    /// <remarks>
    /// This method will allocate and return by reference the output argument
    /// array.<newpara></newpara>
    /// M-Documentation:<newpara></newpara>
    ///  TIE(time,sig,...)<newpara></newpara>
    /// -time -- a 1xN or Nx1 vector of time intervals<newpara></newpara>
    /// -sig -- a 1xN or Nx1 vector of the cycle time intervals<newpara></newpara>
    /// -(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with<newpara></newpara>
    /// -                  sampling errors removed<newpara></newpara>
    /// -(possible) rat1 -- a 1xN vector of periods in units of ref_clock<newpara></newpara>
    /// -                  (only used for calculating CEE)<newpara></newpara>
    /// -(possible) Rs -- sampling frequency (only used for calculating CEE)<newpara></newpara>
    /// *As of right now, TIE only returns max|TIE|.<newpara></newpara>
    /// </remarks>
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// <param name="argsOut">Array of MWArray output arguments</param>
    /// <param name="argsIn">Array of MWArray input arguments</param>
    /// <param name="varArgsIn">Array of additional MWArray input arguments</param>
    [MATLABSignature("TIE", 5, 3, 0)]
    protected void TIE(int numArgsOut, ref Object[] argsOut, Object[] argsIn, params Object[] varArgsIn)
    {
      // argsOut is passed by reference because the runtime allocates the output array and assigns
      // it. Any array the caller passes in is replaced. varArgsIn is forwarded after argsIn, so
      // the two lists are consumed as one input sequence.
      mcr.EvaluateFunctionForTypeSafeCall("TIE", numArgsOut, ref argsOut, argsIn, varArgsIn);
    }


    /// <summary>
    /// This method will cause a MATLAB figure window to behave as a modal dialog box.
    /// The method will not return until all the figure windows associated with this
    /// component have been closed.
    /// </summary>
    /// <remarks>
    /// An example of when this method is needed is when a plot is created in the
    /// MATLAB figure window associated with a MATLAB based .NET component.  The plot
    /// origin is set to this .NET component's figure window by setting the figure's
    /// parent to the variable mcr.  In order for the plot to persist (e.g. not just
    /// appear as a "flash" in the figure window), PRINTPREVIEW must block
    /// until the figure window is closed.  The method WaitForFiguresToDie will
    /// block until all figure windows associated with the .NET components have been
    /// closed.
    /// </remarks>
    ///
    public void WaitForFiguresToDie()
    {
      // This blocks the calling thread until every figure window of this component is closed. If
      // it is called from a thread that must stay responsive, that thread stalls for as long as a
      // figure stays open.
      mcr.WaitForFiguresToDie();
    }



    #endregion Methods

    #region Class Members

    /// <summary>
    /// This stays null if static initialization failed. In that case no instance can be
    /// constructed, so the instance methods below never run against it.
    /// </summary>
    private static MWMCR mcr= null;

    /// <summary>
    /// This is written at most once, in the static constructor, and read by every instance
    /// constructor afterwards.
    /// </summary>
    private static Exception ex_= null;

    /// <summary>
    /// Each instance starts undisposed. Only Dispose(bool) sets this, and it never clears it again.
    /// </summary>
    private bool disposed= false;

    #endregion Class Members
  }
}
