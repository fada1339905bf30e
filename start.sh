#!/bin/sh
# Starts the real-time NetFlow analyzer under Mono, building it first when a source is newer than the
# program. Arguments go to the analyzer: device=ADDRESS [port=N] [interfaces=N,N...] [community=TEXT]
# (see README). A second start hands its arguments to the analyzer already running.
cd "$(dirname "$0")"
EXE=004_ValteMexNetFlowRealtimeUIForms/bin/Release/ValteMex.NetFlowRealtime.UI.exe
if [ ! -f "$EXE" ] || [ -n "$(find 00* ValteMex* stubs -name '*.cs' -newer "$EXE" | head -1)" ]; then
    dotnet build 004_ValteMexNetFlowRealtimeUIForms/ValteMex.NetFlowRealtime.UI.csproj -c Release -nologo -v q || exit 1
fi
export MONO_IOMAP=all
exec mono "$EXE" "$@"
