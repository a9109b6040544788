function [maxTIE, tie, cee] = TIE(time, sig, clean_sig, Rs, rat1)
% TIE(time,sig,...)
%-time -- a 1xN or Nx1 vector of time intervals
%-sig -- a 1xN or Nx1 vector of the cycle time intervals
%-(possible) clean_sig -- a 1xN or Nx1 vector of the cycle time intervals with
%                  sampling errors removed
%-(possible) rat1 -- a 1xN vector of periods in units of ref_clock
%                  (only used for calculating CEE)
%-(possible) Rs -- sampling frequency (only used for calculating CEE)
%*As of right now, TIE only returns max|TIE|.
%
% tie(n) is edge n's time interval error against an ideal clock of the mean period:
% (time(n) - time(1)) - (n - 1) * mean(sig), with clean_sig for sig when given and not empty.
if nargin > 2 && ~isempty(clean_sig)
  sig = clean_sig;
end
T = mean(sig);
tie = time - time(1) - T * reshape(0:numel(time) - 1, size(time));
maxTIE = max(abs(tie));
cee = [];
end
