# Builds Build Your Own Jeopardy with Mono (Debian: mono-devel, libgtk2.0-cil-dev)
# and its NUnit tests (Debian: nunit-console, libnunit-cil-dev, xvfb, xauth).

SOURCES := $(shell find BYOJeopardy Jeopardy -name '*.cs')
ICONS := BYOJeopardy/J16.png BYOJeopardy/BYOJ128.png
TESTS := $(wildcard tests/*.cs)

all: BYOJeopardy.exe

BYOJeopardy.exe: $(SOURCES) $(ICONS)
	mcs -nologo -pkg:gtk-sharp-2.0 -main:BYOJeopardy.GtkStart -out:$@ \
		$(foreach icon,$(ICONS),-resource:$(icon),$(notdir $(icon))) $(SOURCES)

BYOJeopardy.Tests.exe: BYOJeopardy.exe $(TESTS)
	mcs -nologo -pkg:gtk-sharp-2.0 -pkg:nunit -r:BYOJeopardy.exe -out:$@ $(TESTS)

# The tests get an empty GTK config folder of their own, so the settings of the
# user who runs them (such as the file chooser's LocationMode) don't steer them.
test: BYOJeopardy.Tests.exe
	config=$$(mktemp -d) && XDG_CONFIG_HOME=$$config xvfb-run -a nunit-console -nologo -nothread -noshadow BYOJeopardy.Tests.exe; \
		status=$$?; rm -rf $$config; exit $$status

clean:
	rm -f BYOJeopardy.exe BYOJeopardy.Tests.exe TestResult.xml

.PHONY: all test clean
