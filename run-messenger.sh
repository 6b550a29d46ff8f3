#!/usr/bin/env bash
# Starts the messenger from a built checkout (it builds nothing): the messenger server stand-in
# (stubs/MessengerServer, 127.0.0.1:7000 as the site settings CafeSite.datx say) in the background
# unless one listens there already, the remote relay stand-in (stubs/RemoteRelay, 127.0.0.1:7878, for
# remote support and screen share) likewise, the groupware web stand-in (MessengerServer.exe web,
# 127.0.0.1:7080, the site's cafeWebPort, for the approval and mail tabs) likewise, then the messenger
# under Mono on $DISPLAY, or on a new Xvfb
# display when there is none. Run it again for a second client. Arguments go to the messenger.
cd "$(dirname "$0")"
export MONO_IOMAP=all
if ! (exec 3<>/dev/tcp/127.0.0.1/7000) 2>/dev/null; then
    mono stubs/MessengerServer/bin/Debug/MessengerServer.exe &
    echo "messenger server stand-in: pid $! (it keeps running; stop it with: kill $!)"
    sleep 2
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/7878) 2>/dev/null; then
    mono stubs/RemoteRelay/bin/Debug/RemoteRelay.exe &
    echo "remote relay stand-in: pid $! (it keeps running; stop it with: kill $!)"
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/7080) 2>/dev/null; then
    mono stubs/MessengerServer/bin/Debug/MessengerServer.exe web &
    echo "groupware web stand-in: pid $! (it keeps running; stop it with: kill $!)"
fi
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:$((90 + RANDOM % 100))
    Xvfb "$DISPLAY" -screen 0 1280x900x24 &
    trap "kill $!" EXIT
    sleep 1
    echo "messenger on the new Xvfb display $DISPLAY"
fi
mono 016_DorverixCafeMessenger/bin/Debug/DorverixCafeMessenger.exe "$@"
